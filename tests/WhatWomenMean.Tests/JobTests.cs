using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using WhatWomenMean;
using Xunit;

// The app's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WhatWomenMean.Tests
{
    // One test a job, driving the app through the stand-in phone as a user would.
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new JobTests for each test, so each test gets its own phone and store.
        /// </summary>
        readonly Phone phone = NewPhone();

        // A phone with a new, empty store.
        static Phone NewPhone()
        {
            // A new Guid in the folder name keeps any two phones, even within one test, from
            // sharing stored answers.
            return new Phone(typeof(App).Assembly, Path.Combine(Path.GetTempPath(), "wwm-" + Guid.NewGuid()));
        }

        // A phone whose app has answered its first start's question, then started the given number of
        // times more, each start closed with Back.
        static Phone StartedPhone(int starts)
        {
            Phone started = NewPhone();
            started.Launch();
            // Answering the location question here means the later launches no longer ask it.
            started.Tap("don't allow");
            started.Back();
            // The phone has made starts + 1 launches on return: StartedPhone(9) leaves ten, so its
            // next Launch is the eleventh.
            for (int i = 0; i < starts; i++)
            {
                started.Launch();
                started.Back();
            }
            return started;
        }

        string[] Screen()
        {
            return phone.Screen().Split(Environment.NewLine);
        }

        [Fact]
        public void FirstStartAsksOverTheListThenShowsEveryPhrase()
        {
            phone.Launch();
            Assert.Equal(new[] { "May this application use your location to show relevant ads?", "[allow]", "[don't allow]" }, Screen());

            phone.Tap("don't allow");
            string[] screen = Screen();
            // Every bracketed line except the ad must be a phrase button, in the order of
            // App.MyPhrases; the app bar and menu lines start with their labels, so the filter
            // leaves them out.
            Assert.Equal(App.MyPhrases.Select(p => "[" + p.Question + "]"), screen.Where(line => line.StartsWith("[") && line != "[ad]"));
            Assert.Equal(new[] { "appbar: [about]", "menu: [settings]" }, screen.TakeLast(2));
            Assert.Equal("scroll for more phrases", screen[0]);
            // Real time passes here, so the hint must be gone within five seconds of the tap.
            Thread.Sleep(5000);
            Assert.DoesNotContain("scroll for more phrases", Screen());
        }

        [Fact]
        public void TheLocationQuestionDecidesWhetherTheAdGetsTheLocation()
        {
            Environment.SetEnvironmentVariable("PHONE_LOCATION", "47.4979,19.0402");
            try
            {
                phone.Launch();
                phone.Tap("allow");
                Assert.Contains("[ad near 47.4979,19.0402]", Screen());
                // Back ends this run; the next launch uses the stored allow answer and gives the
                // ad the location without asking again.
                phone.Back();
                phone.Launch();
                Assert.Contains("[ad near 47.4979,19.0402]", Screen());

                // A phone with its own store that answers don't allow gets the plain ad even
                // though a location is set.
                Phone other = NewPhone();
                other.Launch();
                other.Tap("don't allow");
                other.Back();
                other.Launch();
                Assert.Contains("[ad]", other.Screen().Split(Environment.NewLine));
            }
            finally
            {
                // Environment variables are process-wide, so clearing them here keeps them from
                // reaching later tests.
                Environment.SetEnvironmentVariable("PHONE_LOCATION", null);
            }
            // With no location set, an allow answer leads to the access denied text instead of a
            // located ad.
            Phone servicesOff = NewPhone();
            servicesOff.Launch();
            servicesOff.Tap("allow");
            // Screen() is passed whole here, so Contains checks for a substring rather than a
            // whole line.
            Assert.Contains("Access Denied! Use Phone Settings to allow access to location information", servicesOff.Screen());
        }

        [Fact]
        public void APhraseShowsItsMeaningAndBackReturnsToTheList()
        {
            phone.Launch();
            phone.Tap("don't allow");
            phone.Tap("Is my butt fat?");
            Phrase phrase = App.MyPhrases.Single(p => p.Question == "Is my butt fat?");
            Assert.Equal(new[] { "WHAT WOMEN MEAN", "translation", phrase.Question, phrase.Translation, phrase.Tip, "[ad]" }, Screen());

            phone.Back();
            Assert.Contains("[Is my butt fat?]", Screen());
        }

        [Fact]
        public void AboutAndSettingsOpenFromTheAppBarAndBackReturns()
        {
            phone.Launch();
            phone.Tap("don't allow");
            phone.Tap("about");
            Assert.Equal(new[] { "WHAT WOMEN MEAN", "about", "[review]", "[more apps]" }, Screen());
            phone.Back();
            phone.Tap("settings");
            Assert.Equal(new[] { "WHAT WOMEN MEAN", "settings", "location: Off" }, Screen());
            phone.Back();
            Assert.Contains("phrases", Screen());
        }

        [Fact]
        public void TheLocationSwitchShowsAndChangesTheStoredChoice()
        {
            phone.Launch();
            phone.Tap("don't allow");
            phone.Tap("settings");
            Assert.Contains("location: Off", Screen());
            // Tapping the switch sets the static App.AllowReadingLocation; the two Backs then
            // leave settings and the list, which ends the app.
            phone.Tap("location");
            Assert.True(App.AllowReadingLocation);
            phone.Back();
            phone.Back();
            Assert.True(phone.Ended);

            // Launching again on the same store needs no answer before settings opens, and the
            // switch reads back the stored choice.
            phone.Launch();
            phone.Tap("settings");
            Assert.Contains("location: On", Screen());
        }

        [Fact]
        public void ResumeAfterStartReturnsToTheSamePage()
        {
            phone.Launch();
            phone.Tap("don't allow");
            phone.Tap("Is my butt fat?");
            // Start leaves the app from the translation page; the relaunch comes back to that
            // page, and Back goes to the list without the location question.
            phone.Start();
            Assert.True(phone.Ended);

            phone.Launch();
            Assert.Contains("I know it's not. I am testing you.", Screen());
            phone.Back();
            Assert.Contains("[Is my butt fat?]", Screen());
            Assert.DoesNotContain("[allow]", Screen());
        }

        [Fact]
        public void AboutOpensTheReviewAndSearchesForMoreApps()
        {
            phone.Launch();
            phone.Tap("don't allow");
            phone.Tap("about");
            phone.Tap("review");
            Assert.Contains("marketplace: review this app", Screen());
            phone.Tap("more apps");
            Assert.Contains("marketplace: search Applications for GardaVel", Screen());
        }

        [Fact]
        public void TheReviewPromptAsksFromTheEleventhStartUntilAnswered()
        {
            const string box = "[Yes] [No]";
            Phone yes = StartedPhone(10);
            // While PHONE_NETWORK is Ethernet the twelfth launch shows no prompt; once the
            // variable is cleared, the thirteenth launch does.
            Environment.SetEnvironmentVariable("PHONE_NETWORK", "Ethernet");
            try
            {
                yes.Launch();
                Assert.DoesNotContain(box, yes.Screen());
                yes.Back();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PHONE_NETWORK", null);
            }
            yes.Launch();
            Assert.Contains(box, yes.Screen());
            yes.Tap("Yes");
            Assert.Contains("marketplace: review this app", yes.Screen());
            yes.Back();
            yes.Launch();
            Assert.DoesNotContain(box, yes.Screen());

            Phone dismissed = StartedPhone(9);
            dismissed.Launch();
            Assert.DoesNotContain(box, dismissed.Screen());
            dismissed.Back();
            dismissed.Launch();
            Assert.Contains(box, dismissed.Screen());
            dismissed.Back();
            // Back on the prompt closes it, and the next Back ends the app; the following launch
            // does not ask again.
            Assert.DoesNotContain(box, dismissed.Screen());
            dismissed.Back();
            dismissed.Launch();
            Assert.DoesNotContain(box, dismissed.Screen());
        }
    }
}
