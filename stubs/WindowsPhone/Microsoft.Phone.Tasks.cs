// A plain stand-in for the Windows Phone SDK: Microsoft.Phone.Tasks. The mail composer and the
// Marketplace are the phone's: Show writes one line to standard output with what it would show.
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public void Show()
        {
            PhoneScreen.Show("EmailComposeTask", this);
        }
    }

    public enum MarketplaceContentType
    {
        Applications = 1
    }

    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            PhoneScreen.Show("MarketplaceDetailTask", this);
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            PhoneScreen.Show("MarketplaceReviewTask", this);
        }
    }
}
