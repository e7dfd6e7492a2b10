// Stand-in for the phone SDK's storyboards: no frames are drawn; Begin sets each animation's end
// value on its target when its time comes.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Markup;

namespace System.Windows.Media.Animation
{
    public abstract class Timeline
    {
        internal string TargetName;
        internal string TargetProperty;

        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;

        // When, from its begin time, the animation ends, and the value it leaves on its target.
        internal virtual IEnumerable<(TimeSpan At, object Value)> Ends()
        {
            return new (TimeSpan, object)[0];
        }
    }

    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        // The element whose name scope the storyboard was loaded in; its targets are found there.
        internal FrameworkElement Scope;

        public List<Timeline> Children { get; } = new List<Timeline>();

        public static void SetTargetName(Timeline element, string name)
        {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, string path)
        {
            element.TargetProperty = path;
        }

        public void Begin()
        {
            foreach (Timeline animation in Children)
            {
                object target = Scope.FindName(animation.TargetName);
                foreach (var end in animation.Ends())
                    Task.Delay(animation.BeginTime.Value + end.At)
                        .ContinueWith(_ => target.GetType().GetProperty(animation.TargetProperty).SetValue(target, end.Value));
            }
        }
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public TimeSpan Duration { get; set; }

        internal override IEnumerable<(TimeSpan At, object Value)> Ends()
        {
            return new (TimeSpan, object)[] { (Duration, To) };
        }
    }

    [ContentProperty("KeyFrames")]
    public sealed class ObjectAnimationUsingKeyFrames : Timeline
    {
        public List<DiscreteObjectKeyFrame> KeyFrames { get; } = new List<DiscreteObjectKeyFrame>();

        internal override IEnumerable<(TimeSpan At, object Value)> Ends()
        {
            return KeyFrames.Select(frame => (frame.KeyTime, frame.Value));
        }
    }

    public sealed class DiscreteObjectKeyFrame
    {
        public TimeSpan KeyTime { get; set; }
        public object Value { get; set; }
    }
}
