/*
 * Checks the library helpers that need no page. These cover base-36 numbers, ages and dates, safe
 * parsing, title font sizes, tag stripping, app names, property-change notice, distances, link
 * making, network state, word cuts, CSV rows and elapsed time. Parallel runs are turned off for
 * the whole test assembly, so tests that share static state never run at once. That shared state
 * includes Application.Current and the isolated store.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Reflection;
using IxnoTro.WindowsPhone.MVVM;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxnoTro.WindowsPhone.Tests
{
    /// <summary>
    /// The jobs that need no phone screen: text, numbers, dates, distances.
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void Base36EncodesLowerCaseAndDecodesBack()
        {
            // 71 = 1 × 36 + 35, and digit 35 is written as lower-case z; decoding accepts the
            // upper-case Z.
            Assert.Equal("1z", Base36.Encode(71));
            Assert.Equal(71, Base36.Decode("1Z"));
            // A round trip of a ten-digit value shows that long values survive; a negative input
            // throws ArgumentOutOfRangeException.
            Assert.Equal(1234567890L, Base36.Decode(Base36.Encode(1234567890L)));
            Assert.Throws<ArgumentOutOfRangeException>(() => Base36.Encode(-1));
        }

        [Fact]
        public void AgeCountsYearsMonthsAndDays()
        {
            var today = DateTime.Now;
            // The birth date is the first of this month, three years and two months back, so the
            // day count is today's day minus one. For example, on 17 June 2024 the birth date is 1
            // April 2021 and the text is "3 Years, 2 Months, 16 Days ", with its trailing space.
            var dateOfBirth = new DateTime(today.Year - 3, today.Month, 1).AddMonths(-2);
            Assert.Equal(string.Format("3 Years, 2 Months, {0} Days ", today.Day - 1), Converters.GetCalculatedAge(dateOfBirth));
        }

        [Fact]
        public void SafeParsingGivesZeroOrFalseForBadText()
        {
            Assert.Equal(42, Converters.SafeInt32("42"));
            // Unparsable text and null both give 0; SafeBoolean trims spaces and treats anything
            // but a true/false word, such as "yes", as false.
            Assert.Equal(0, Converters.SafeInt32("forty"));
            Assert.Equal(0, Converters.SafeInt32(null));
            Assert.True(Converters.SafeBoolean(" True "));
            Assert.False(Converters.SafeBoolean("yes"));
        }

        [Fact]
        public void DatesKeepTheDateAndTakeAnotherValuesTime()
        {
            // SafeDateOnly drops the time of day.
            Assert.Equal(new DateTime(2020, 5, 17), Converters.SafeDateOnly(new DateTime(2020, 5, 17, 13, 45, 10)));
            // CreateDateTime keeps the first value's date and takes hour and minute from the
            // second; its 59 seconds are dropped, giving 08:30:00.
            Assert.Equal(new DateTime(2020, 5, 17, 8, 30, 0), Converters.CreateDateTime(new DateTime(2020, 5, 17, 23, 0, 0), new DateTime(1999, 1, 1, 8, 30, 59)));
        }

        [Theory]
        [InlineData("Settings", 60)]
        [InlineData("Saved searches", 50)]
        [InlineData("Nearby restaurants", 40)]
        [InlineData("All of the nearby restaurants", 32)]
        [InlineData(null, 0)]
        public void TitleFontSizeFollowsLength(string title, double fontSize)
        {
            // The lengths 8, 14, 18 and 29 step the size down from 60 to 50, 40 and 32; a null
            // title gives 0.
            Assert.Equal(fontSize, Formatting.ResizeFontForTitleHeader(title));
        }

        [Fact]
        public void StripLinksRemovesEveryTag()
        {
            // Tags are removed even when a line break sits inside the tag, and the text between
            // tags is kept.
            Assert.Equal("link and bold", Formatting.StripLinksFromString("<a href='x'>link</a> and <b\n>bold</b>"));
        }

        [Fact]
        public void AppNameIsTheAppsSimpleNameWhicheverIsReadFirst()
        {
            // CleanedAppName is read first here, so it must equal AppName with special characters
            // removed even when AppName has not been read yet.
            Assert.Equal(Masking.RemoveSpecialCharactersFromString(Information.AppName, false), Information.CleanedAppName);
            // AppName is the entry assembly's simple name.
            Assert.Equal(Assembly.GetEntryAssembly().GetName().Name, Information.AppName);
        }

        [Fact]
        public void ViewModelNotifiesSubscribers()
        {
            var viewModel = new BaseViewModel();
            string changed = null;
            viewModel.PropertyChanged += (sender, e) => changed = e.PropertyName;
            // NotifyPropertyChanged is callable from outside and passes the given name on to
            // PropertyChanged subscribers.
            viewModel.NotifyPropertyChanged("Title");
            Assert.Equal("Title", changed);
        }

        [Fact]
        public void MetricDistanceIsInMetresOrKilometres()
        {
            // One degree of longitude at the equator on a sphere of radius 6371 km is 6,371,000 ×
            // π / 180 ≈ 111,194.9 m.
            Assert.Equal(111194.9, Mapping.CalculateDistanceInMetersBetweenTwoPoints(0, 0, 0, 1), 1);
            // At 1 km or more the text is in kilometres with one decimal: "kms" by default,
            // "kilometres" when the last argument is false.
            Assert.Equal(string.Format("{0:n1} kms", 111.2), Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(0, 0, 0, 1));
            Assert.Equal(string.Format("{0:n1} kilometres", 111.2), Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(0, 0, 0, 1, false));
            // 0.005 degrees is about 555.97 m, so under a kilometre the text is in metres: 556.0
            // "m", or "metres".
            Assert.Equal(string.Format("{0:n1} m", 556.0), Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(0, 0, 0, 0.005));
            Assert.Equal(string.Format("{0:n1} metres", 556.0), Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(0, 0, 0, 0.005, false));
            // Two identical points off the equator must give 0.0 m.
            Assert.Equal(string.Format("{0:n1} m", 0.0), Mapping.CalculateMetricDistanceBetweenTwoPointsAsString(0.08, 10, 0.08, 10));
        }

        [Fact]
        public void ImperialDistanceIsInFeetOrMiles()
        {
            // 111,194.9 m / 0.3048 ≈ 364,812.7 ft, and that divided by 5280 is about 69.1 miles.
            Assert.Equal(364812.7, Mapping.CalculateDistanceInFeetBetweenTwoPoints(0, 0, 0, 1), 0);
            Assert.Equal(string.Format("{0:n1} mi", 69.1), Mapping.CalculateImperialDistanceBetweenTwoPointsAsString(0, 0, 0, 1));
            Assert.Equal(string.Format("{0:n1} miles", 69.1), Mapping.CalculateImperialDistanceBetweenTwoPointsAsString(0, 0, 0, 1, false));
            // 0.001 degrees is about 364.8 ft, under a mile, so the text is in feet: "ft" by
            // default, "feet" when the last argument is false.
            Assert.Equal(string.Format("{0:n1} ft", 364.8), Mapping.CalculateImperialDistanceBetweenTwoPointsAsString(0, 0, 0, 0.001));
            Assert.Equal(string.Format("{0:n1} feet", 364.8), Mapping.CalculateImperialDistanceBetweenTwoPointsAsString(0, 0, 0, 0.001, false));
        }

        [Fact]
        public void MakeLinksWrapsUrlsInAnchors()
        {
            Assert.Equal("see <a href='http://example.com/a'>http://example.com/a</a> now", Masking.MakeLinks("see http://example.com/a now"));
            // Each occurrence of a repeated URL is wrapped, not only the first.
            Assert.Equal("<a href='http://a.com'>http://a.com</a> or <a href='http://a.com'>http://a.com</a>", Masking.MakeLinks("http://a.com or http://a.com"));
            // An apostrophe is encoded as &#39; inside the href but stays as it is in the link
            // text.
            Assert.Equal("<a href='http://a.com/it&#39;s'>http://a.com/it's</a>", Masking.MakeLinks("http://a.com/it's"));
        }

        [Fact]
        public void InternetIsAvailableWhenAnInterfaceIsUp()
        {
            // The result must match NetworkInterface.GetIsNetworkAvailable.
            Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), Network.InternetIsAvailable());
        }

        [Theory]
        [InlineData("The quick brown fox", 12, "The quick")]
        [InlineData("short text", 50, "short text")]
        [InlineData(" abcdef", 4, " abc")]
        public void CutAtWordCutsBeforeTheLastSeparator(string text, int limit, string cut)
        {
            // The first 12 characters of "The quick brown fox" are "The quick br", cut back at the
            // last space to "The quick". Text within the limit comes back whole. " abcdef" with
            // limit 4 gives " abc", so a separator at the very start does not cut the text to
            // nothing.
            Assert.Equal(cut, Text.CutAtWord(text, limit));
        }

        [Fact]
        public void CutAtWordTakesItsOwnSeparators()
        {
            // With '-' as the only separator, the first 5 characters "a-b-c" are cut at their last
            // dash to "a-b".
            Assert.Equal("a-b", Text.CutAtWord("a-b-c-d", 5, new[] { '-' }));
        }

        [Fact]
        public void CsvGivesRowsOfFieldsWithoutQuotes()
        {
            // Rows are split on Environment.NewLine and fields on commas, with the surrounding
            // double quotes removed; the helper enumerates as string arrays.
            var rows = new Text.CSVHelper("\"a\",b" + Environment.NewLine + "1,\"2\"");
            Assert.Equal(new[] { new[] { "a", "b" }, new[] { "1", "2" } }, rows);
        }

        [Fact]
        public void ElapsedTimeIsInWholeMinutesOrSeconds()
        {
            // Elapsed minutes and seconds are whole numbers measured back from now.
            Assert.Equal(5, Time.ElapsedMinutes(DateTime.Now.AddMinutes(-5)));
            Assert.Equal(90, Time.ElapsedSeconds(DateTime.Now.AddSeconds(-90)));
        }
    }
}
