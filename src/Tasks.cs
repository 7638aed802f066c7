/*
 * Wraps phone launchers for composing email and opening the marketplace detail or review page.
 * Every email subject is a format string whose {0} is filled from appName, and the two-argument
 * overloads let callers supply their own subject pattern.
 */
using System;
using Microsoft.Phone.Tasks;

namespace IxnoTro.WindowsPhone
{
    public static class Tasks
    {
        public static void SendFeedback(string emailAddress)
        {
            // The subject is a format string, and {0} is replaced with the app's name in appName.
            SendFeedback(emailAddress, "Feedback Email for {0}.");
        }

        public static void SendFeedback(string emailAddress, string emailSubject)
        {
            EmailComposeTask emailTask = new EmailComposeTask();
            emailTask.To = emailAddress;
            // string.Format fills {0} with appName, so a literal brace in a custom subject must be
            // doubled, as in "{{", or the call throws a FormatException.
            emailTask.Subject = string.Format(emailSubject, appName);
            emailTask.Show();
        }

        public static void SendSupportEmail(string emailAddress)
        {
            SendSupportEmail(emailAddress, "Support Email for {0}.");
        }

        public static void SendSupportEmail(string emailAddress, string emailSubject)
        {
            EmailComposeTask emailTask = new EmailComposeTask();
            emailTask.To = emailAddress;
            emailTask.Subject = string.Format(emailSubject, appName);
            emailTask.Show();
        }

        public static void SendEmail(string emailAddress, string emailSubject, string emailBodyText)
        {
            EmailComposeTask emailTask = new EmailComposeTask();
            emailTask.To = emailAddress;
            // SendEmail applies the same formatting, so its subject follows the same brace rule.
            emailTask.Subject = string.Format(emailSubject, appName);
            emailTask.Body = emailBodyText;
            emailTask.Show();
        }

        public static void OpenApplicationInMarketplace(string applicationID)
        {
            MarketplaceDetailTask detailTask = new MarketplaceDetailTask();
            detailTask.ContentIdentifier = applicationID;
            // Setting the content type to Applications makes the identifier look up an app.
            detailTask.ContentType = MarketplaceContentType.Applications;
            detailTask.Show();
        }

        public static void OpenApplicationReviewInMarketplace()
        {
            try
            {
                // Any exception from creating or showing the review task is swallowed, so a failed
                // launch returns silently and the caller is not told.
                MarketplaceReviewTask reviewTask = new MarketplaceReviewTask();
                reviewTask.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is read once, when the class is first initialized, and every later subject uses
        /// that value.
        /// </summary>
        private static string appName = Information.AppName;
    }
}
