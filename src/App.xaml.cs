using System;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Collections.ObjectModel;

namespace WhatWomenMean
{
    /// <summary>
    /// Named subclass of ObservableCollection so the phrase list has a concrete, non-generic type
    /// name. Adding or removing items raises change notifications to any bound list.
    /// </summary>
    public class Phrases : ObservableCollection<Phrase> { }

    /// <summary>
    /// One entry in the list: the phrase as said, its joking meaning, and a tip. "no comment" is
    /// stored as ordinary tip text, not as a marker meaning there is no tip.
    /// </summary>
    public class Phrase
    {
        public string Question { get; set; }
        public string Translation { get; set; }
        public string Tip { get; set; }
    }

    /// <summary>
    /// Provides the one and only ApplicationProject properties for the Application.
    /// Enables Windows Phone application-specific behavior to supplement the Application base class.
    /// This is the central point that your phone applications share or access the phone application framework.
    /// </summary>
    public partial class App : Application
    {
        public const string AdControlApplicationId = "00000000-0000-0000-0000-000000000000";
        public const string AdControlAdUnitId = "00000";

        // A variable to store if entering the app is the first time
        public static bool FirstApplicationStart { get; set; }

        // Is the App allowed to read user's location?
        public static bool AllowReadingLocation { get; set; }

        // Reviewed the App yet?
        public static bool AppReviewed { get; set; }

        // How many times was the Application launched?
        public static int NrAppStarts { get; set; }

        // THE devices's settings
        IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
        /// <summary>
        /// Keys for the values stored in IsolatedStorageSettings. Changing a key string stops
        /// previously saved values from being found, so they fall back to the constructor defaults
        /// on the next launch.
        /// </summary>
        public const string settingsKeyNrAppStarts = "K_AP";
        public const string settingsKeyAppReviewed = "K_RV";
        public const string settingsKeyFirstStart = "K_FS";
        /// <summary>
        /// Written together with settingsKeyFirstStart on every save, so when one key exists the
        /// other does too.
        /// </summary>
        public const string settingsKeyLocationAllowed = "K_LA";

        /// <summary>
        /// Replaced, not cleared, each time CreateMyPhrases runs. Anything holding the old instance
        /// keeps seeing the old list.
        /// </summary>
        public static Phrases MyPhrases { get; private set; }

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Handle unhandled exceptions 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Standard Windows Phone initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Enable visual graphics diagnostics
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

            // We start the App for the first time
            FirstApplicationStart = true;
            // Defaults used when nothing is stored yet, as on a fresh install. Launching and
            // Activated overwrite them from storage.
            AllowReadingLocation = false;
            AppReviewed = false;
            NrAppStarts = 0;
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // A list of phrases and their translations
            CreateMyPhrases();

            // Load setting for FirstApplicationStart
            if (appSettings.Contains(settingsKeyFirstStart))
            {
                // Only this key's presence is checked before reading the location key too. That
                // works because both are always saved together; a store that has one but not the
                // other would throw here.
                FirstApplicationStart = (bool)appSettings[settingsKeyFirstStart];
                // Unboxing cast: the stored value must be a bool, or this throws
                // InvalidCastException.
                AllowReadingLocation = (bool)appSettings[settingsKeyLocationAllowed];
            }

            // Load the number of application starts so far
            if (appSettings.Contains(settingsKeyNrAppStarts))
            {
                // Saved as int from NrAppStarts, so the unboxing cast matches. A value stored
                // under another numeric type would throw.
                NrAppStarts = (int)appSettings[settingsKeyNrAppStarts];
            }

            // Load setting for whether the App has been reviewed before
            if (appSettings.Contains(settingsKeyAppReviewed))
            {
                // Left at the constructor default false when the key has never been saved.
                AppReviewed = (bool)appSettings[settingsKeyAppReviewed];
            }
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Ensure that application state is restored appropriately
            if (!e.IsApplicationInstancePreserved)
            {
                // When the instance was not preserved (tombstoned), static fields hold only
                // constructor defaults, so the list must be rebuilt.
                CreateMyPhrases();

                // Indexes without Contains checks. This relies on Deactivated having saved all
                // four keys before the app was tombstoned; a missing key throws
                // KeyNotFoundException.
                FirstApplicationStart = (bool)appSettings[settingsKeyFirstStart];
                AllowReadingLocation = (bool)appSettings[settingsKeyLocationAllowed];
                NrAppStarts = (int)appSettings[settingsKeyNrAppStarts];
                AppReviewed = (bool)appSettings[settingsKeyAppReviewed];
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            // Save the FirstApplicationStart
            appSettings[settingsKeyFirstStart] = FirstApplicationStart;

            // Save the AllowReadingLocation
            appSettings[settingsKeyLocationAllowed] = AllowReadingLocation;

            // Save the number of application starts so far
            appSettings[settingsKeyNrAppStarts] = NrAppStarts;

            // Save whether the app has been reviewed so far
            appSettings[settingsKeyAppReviewed] = AppReviewed;
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            // Save the FirstApplicationStart
            appSettings[settingsKeyFirstStart] = FirstApplicationStart;

            // Save the AllowReadingLocation
            appSettings[settingsKeyLocationAllowed] = AllowReadingLocation;

            // Save the number of application starts so far
            appSettings[settingsKeyNrAppStarts] = NrAppStarts;

            // Save whether the app has been reviewed so far
            appSettings[settingsKeyAppReviewed] = AppReviewed;
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Outside a debugger nothing is done here, and the failure is left to the framework's
            // default handling.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so outside a debugger the exception stays unhandled and the
            // runtime's default handling applies.
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against a second call creating another frame and losing the handlers already
            // attached to RootFrame.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first navigation completes, so the splash screen
            // stays visible until then. The handler detaches itself once it has run.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

        // Fills the list of phrases
        private void CreateMyPhrases()
        {
            // Entries are shown in insertion order, so the order of the Add calls below is the
            // display order. Every call builds the full list from scratch.
            MyPhrases = new Phrases();
            MyPhrases.Add(new Phrase {
                Question = "yes",
                Translation = "no",
                Tip = "There might be times when a 'yes' is meant to be a 'yes'."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "no",
                Translation = "no",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "maybe",
                Translation = "no",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase {
                Question = "I am sorry",
                Translation = "You are going to regret this.",
                Tip = "Get her some flowers."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Was that the baby?",
                Translation = "Why don’t you get out of bed and walk him until he goes to sleep?",
                Tip = "Offer to take care of the baby. All she wants to see is that you care."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Sure... go ahead.",
                Translation = "I don't want you to.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "No, I am not upset.",
                Translation = "Of course I’m upset! And with good reason!",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "You are so... manly.",
                Translation = "You need a shave and you sweat a lot.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "You're certainly attentive tonight.",
                Translation = "Is sex all you ever think about?",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "The kitchen is so inconvenient.",
                Translation = "I want a new house.",
                Tip = "Sometimes a little something for the house might be enough."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I want new curtains.",
                Translation = "and carpeting, and furniture, and wallpaper...",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I heard a noise.",
                Translation = "I noticed you were almost asleep.",
                Tip = "An occasional 'yes, dear' is in order. Just to show that you are listening."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Do you love me?",
                Translation = "I'm going to ask for something expensive.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "How much do you love me?",
                Translation = "I did something today you're really not going to like.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I'll be ready in a minute.",
                Translation = "Kick off your shoes and find a good game on TV.",
                Tip = "Do the math: One minute equals 30 minutes."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Is my butt fat?",
                Translation = "I know it's not. I am testing you.",
                Tip = "Never ever say 'yes', not even 'I don't know'."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "You have to learn to communicate.",
                Translation = "Just agree with me.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Are you listening to me?",
                Translation = "Why don't you already agree with me?",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "You are like a brother to me.",
                Translation = "You are boring.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "All we're going to buy is a soap dish.",
                Translation = "It goes without saying that we're stopping at the cosmetics department, the shoe department and I need to look at a few new pocket books. Did you bring your checkbook?",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I am not yelling!",
                Translation = "Yes, I am yelling because I think this is important.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "It's my fault.",
                Translation = "It's your fault.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I want to focus on my career for now.",
                Translation = "I don't want to date you.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Can't we just be friends?",
                Translation = "It's never gonna happen.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "We need...",
                Translation = "I want...",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "It's your decision.",
                Translation = "The correct decision should be obvious by now.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Do what you want.",
                Translation = "Don't do it.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "We need to talk.",
                Translation = "I need to complain.",
                Tip = "You are not expected to actually talk, but listen."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Fine!",
                Translation = "This is the word women use to end an argument when they are right, and you need to shut up.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Nothing",
                Translation = "This is the calm before the storm. This means everything, and you should be on your toes.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I'm not emotional! And I'm not overreacting!",
                Translation = "I have a severe case of PMS.",
                Tip = "Don't say anything. Leave her alone."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Have fun!",
                Translation = "Don't have fun and be back home, soon.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I am not jealous!",
                Translation = "Of course I am jealous. I saw you looking at her.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I was wrong.",
                Translation = "Not as wrong as you.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I like you but...",
                Translation = "I don't like you.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Do you have plans for tonight?",
                Translation = "If not, you can baby-sit and I go out with the girls.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I don't want to talk about it.",
                Translation = "Go away, I'm still building up steam.",
                Tip = "She is going to talk about it, but on her terms."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Sure, you can buy that.",
                Translation = "If you do, you are going to regret it.",
                Tip = "Buy something nice for her, too."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "the same old thing",
                Translation = "nothing",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Everything!",
                Translation = "My PMS is acting up. ",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Be romantic, turn out the lights.",
                Translation = "I don't want you to see my flabby thighs ",
                Tip = "Just turn off the lights."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I love you!",
                Translation = "I love you!",
                Tip = "If you hear this from a woman, you can be sure it is the truth."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Hang the picture there!",
                Translation = "NO, I mean hang it there!",
                Tip = "Just go along with her. If you don't she will complain about it for years."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I just need some space...",
                Translation = "... without you.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Do you like this recipe?",
                Translation = "It's easy to fix, so you better get used to it.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Can you help me with my work?",
                Translation = "If I keep whining, he will do it for me. ",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "You never listen.",
                Translation = "You never listen.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "No, pizza's fine.",
                Translation = "Really? That's all I am worth?",
                Tip = "If pizza, then it'd better be the fancy pizza place."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I don't know; what do you want to do?",
                Translation = "I can't believe that you have nothing planned.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I don't really mind where we eat.",
                Translation = "As long as it's the place I've already decided on.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Go Ahead",
                Translation = "Don't do it.",
                Tip = "This is a dare, not permission."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Are you watching sports again?",
                Translation = "Switch off the TV and talk to me.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "We're moving too quickly.",
                Translation = "I don't want to have a committed relationship right now.",
                Tip = "no comment"
            });
            // An empty Tip string, unlike "no comment", leaves the tip area blank in any binding.
            MyPhrases.Add(new Phrase
            {
                Question = "Oh Yes! Right there!",
                Translation = "Well, near there; I just want to get this over with.",
                Tip = ""
            });
            MyPhrases.Add(new Phrase
            {
                Question = "'Loud Sigh'",
                Translation = "This is not actually a word but a non-verbal statement often misunderstood by men. A loud sigh means she wonders why she is wasting her time arguing with you about nothing .",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Thank you!",
                Translation = "Thank you!",
                Tip = "A woman is thanking you – do not question or faint. Just say you're welcome."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Don't worry about it, I got it.",
                Translation = "This is something that a woman has told a man to do several times, but is now doing it herself.",
                Tip = "This will later result in a man asking 'what's wrong?' and her answering 'Nothing'."
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I'll drive.",
                Translation = "This either means she is questioning your manhood, or she is scared of your driving skills.",
                Tip = "no comment"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "I need new shoes.",
                Translation = "The other 40 pairs are simply the wrong shade ",
                Tip = "This will later result in a man asking 'what's wrong?'"
            });
            MyPhrases.Add(new Phrase
            {
                Question = "Oh, no, I will pay for myself.",
                Translation = "I am just being nice; there is no way I am going dutch.",
                Tip = "no comment"
            });
        }
    }
}
