/*
 * Checks the phone shell helpers by capturing what they print to the console and comparing it with
 * exact text. Shown runs an action with Console.Out redirected into a StringWriter, then returns
 * what was captured.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace IxnoTro.WindowsPhone.Tests
{
    /// <summary>
    /// Mail, Marketplace and tile jobs: the stand-in writes what the phone would show.
    /// </summary>
    public class ShellTests
    {
        private static string Shown(Action show)
        {
            var screen = new StringWriter();
            var console = Console.Out;
            Console.SetOut(screen);
            try
            {
                show();
            }
            finally
            {
                // Restoring in finally means a failing call cannot leave later output going into
                // this test's buffer.
                Console.SetOut(console);
            }
            // TrimEnd lets the expected strings leave out any trailing newline.
            return screen.ToString().TrimEnd();
        }

        [Fact]
        public void PrimaryTileIsUpdatedFrontAndBack()
        {
            // Printed order differs from argument order: "Inbox" is the first argument but is
            // printed last, as Title.
            Assert.Equal("ShellTile: BackgroundImage=front.png; Count=3; BackTitle=New; BackBackgroundImage=back.png; BackContent=3 unread; Title=Inbox",
                Shown(() => Tiles.PrimaryTile.Update("Inbox", 3, "front.png", "New", "3 unread", "back.png")));
        }

        [Fact]
        public void MailComposerOpensWithAddressSubjectAndBody()
        {
            // The app name is read at run time, so the expected subjects match whatever process
            // hosts the test.
            var app = Assembly.GetEntryAssembly().GetName().Name;
            Assert.Equal("EmailComposeTask: To=me@example.com; Subject=Feedback Email for " + app + ".",
                Shown(() => Tasks.SendFeedback("me@example.com")));
            // A custom subject is a format string whose {0} is filled with the app name.
            Assert.Equal("EmailComposeTask: To=me@example.com; Subject=Help with " + app,
                Shown(() => Tasks.SendFeedback("me@example.com", "Help with {0}")));
            Assert.Equal("EmailComposeTask: To=me@example.com; Subject=Support Email for " + app + ".",
                Shown(() => Tasks.SendSupportEmail("me@example.com")));
            Assert.Equal("EmailComposeTask: To=me@example.com; Subject=Bug",
                Shown(() => Tasks.SendSupportEmail("me@example.com", "Bug")));
            // Only the subject is formatted, so the body keeps {0} as written.
            Assert.Equal("EmailComposeTask: To=me@example.com; Subject=Hi from " + app + "; Body=Body {0}",
                Shown(() => Tasks.SendEmail("me@example.com", "Hi from {0}", "Body {0}")));
        }

        [Fact]
        public void MarketplaceOpensTheAppOrItsReview()
        {
            Assert.Equal("MarketplaceDetailTask: ContentIdentifier=app-id; ContentType=Applications",
                Shown(() => Tasks.OpenApplicationInMarketplace("app-id")));
            Assert.Equal("MarketplaceReviewTask:", Shown(Tasks.OpenApplicationReviewInMarketplace));
        }
    }
}
