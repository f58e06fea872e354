/*
 * Checks what DVDProfilerData reads from a HostAPI and from the installed locality file: constant
 * groups, genres with their crosswalk, custom collection types, and the rating lookups on
 * Localities. Each read goes through ReadFresh, which installs the localities, clears the held
 * data and reads again. Clearing first matters because ReadData keeps its data until ResetData is
 * called. Groups and expected lists are built from HostConstants, so the tests follow whatever the
 * host arrays hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTro;
using Invelos.DVDProfilerPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DVDProfilerData: the host's groups and the locality file as the plug-in reads them, and
    /// the locality lookups the profile jobs use.
    /// </summary>
    public class ProfilerDataTests
    {
        private static HostAPI ReadFresh(HostAPI api)
        {
            // The locality file is installed into the test's base directory before every read, so
            // LocalityData is filled whatever ran before.
            HostProgram.InstallLocalities(AppDomain.CurrentDomain.BaseDirectory);
            // Without this reset ReadData would keep the earlier test's data, as
            // ReadDataKeepsItsDataUntilResetDataForcesANewRead shows.
            DVDProfilerData.ResetData();
            DVDProfilerData.ReadData(api);
            return api;
        }

        private static Localities Data
        {
            // Every access reads again with a default HostAPI, so each theory row starts from the
            // same data.
            get { ReadFresh(new HostAPI()); return DVDProfilerData.LocalityData; }
        }

        private static List<string> ReadConstants(int group)
        {
            // ReadConstants is reached by name through reflection; the static call passes the
            // HostAPI and the group number as its two arguments.
            return (List<string>)Ui.Call(typeof(DVDProfilerData), "ReadConstants", new HostAPI(), group);
        }

        [Fact]
        public void CurrencyRunStopsAtUnitedStatesDollarAndIsSorted()
        {
            List<string> currencies = ReadConstants(8);
            // The expected list is every host currency except the dollar entry, ordered with the
            // current culture's comparer as the read list must be.
            Assert.Equal(HostConstants.Currencies.Where(c => c != "United States (Dollar)").OrderBy(c => c, System.StringComparer.CurrentCulture), currencies);
        }

        // A host with translated names has no "United States (Dollar)": the run ends with the group.
        [Fact]
        public void CurrencyRunOfATranslatingHostEndsWithTheGroup()
        {
            int dollar = Array.IndexOf(HostConstants.Currencies, "United States (Dollar)");
            // HostConstants.Currencies is a shared static array, so the finally block puts the
            // dollar name back for the other tests.
            HostConstants.Currencies[dollar] = "Vereinigte Staaten (Dollar)";
            try
            {
                List<string> currencies = null;
                // The read runs on a background thread so that a run that never ends fails the
                // Join below instead of hanging the test process.
                System.Threading.Thread read = new System.Threading.Thread(() => currencies = ReadConstants(8)) { IsBackground = true };
                read.Start();
                Assert.True(read.Join(TimeSpan.FromSeconds(30)), "the currency run did not end");
                // With no dollar entry every currency is expected, sorted.
                Assert.Equal(HostConstants.Currencies.OrderBy(c => c, System.StringComparer.CurrentCulture), currencies);
            }
            finally
            {
                HostConstants.Currencies[dollar] = "United States (Dollar)";
            }
        }

        [Theory]
        [InlineData(0, "Not set")]
        [InlineData(7, "")]
        [InlineData(5, "Direction")]
        public void EmptyFirstConstantBecomesNotSetExceptCaseTypes(int group, string first)
        {
            // Group 0 is checked against SubtitleLanguages, 7 against CaseTypes and any other
            // group against CreditTypes.
            string[] host = group == 0 ? HostConstants.SubtitleLanguages : group == 7 ? HostConstants.CaseTypes : HostConstants.CreditTypes;
            // The expected list is the host group with its first entry swapped for first, then
            // sorted; for group 7 the empty first entry stays empty.
            Assert.Equal(new[] { first }.Concat(host.Skip(1)).OrderBy(n => n, System.StringComparer.CurrentCulture), ReadConstants(group));
        }

        [Fact]
        public void GenreRunSkipsEmptyFirstAndReadsTheRunFrom100WithItsCrosswalk()
        {
            ReadFresh(new HostAPI());
            List<string> genres = DVDProfilerData.GenreData;
            // GenreData drops the first host genre and then appends MoreGenres in order.
            Assert.Equal(HostConstants.Genres.Skip(1).Concat(HostConstants.MoreGenres), genres);
            // The crosswalk maps a value from the run at 100 to the genre's index in GenreData; 5
            // lies outside that run and gives -1.
            Assert.Equal(genres.IndexOf("Children"), DVDProfilerData.GetCrosswalkValue(100));
            Assert.Equal(genres.IndexOf("Biography"), DVDProfilerData.GetCrosswalkValue(102));
            Assert.Equal(-1, DVDProfilerData.GetCrosswalkValue(5));
        }

        [Fact]
        public void CustomCategoriesSkipEmptySlotsAndKeepTheirSlotNumber()
        {
            HostAPI api = new HostAPI();
            // Slot 5 has an empty name and must be skipped, while slots 6 and 13 are kept under
            // their own slot numbers.
            api.SetCustomCollectionCategory(5, "", true, false, false);
            api.SetCustomCollectionCategory(6, "Loaned", true, false, false);
            api.SetCustomCollectionCategory(13, "Gifts", false, false, true);
            ReadFresh(api);
            Assert.Equal(new[] { "Owned", "Ordered", "Wishlist", "Loaned", "Gifts" }, DVDProfilerData.CollectionTypeData);
            Assert.Equal("Wishlist", DVDProfilerData.GetCollectionTypeDescription(3));
            Assert.Equal("Loaned", DVDProfilerData.GetCollectionTypeDescription(6));
            Assert.Equal("Gifts", DVDProfilerData.GetCollectionTypeDescription(13));
            // Slot 4 was never set, so its description is "UNKNOWN" rather than a neighbour's
            // name.
            Assert.Equal("UNKNOWN", DVDProfilerData.GetCollectionTypeDescription(4));
            Assert.Equal(8, DVDProfilerData.LocalityData.Locality.Length);
        }

        [Fact]
        public void ReadDataKeepsItsDataUntilResetDataForcesANewRead()
        {
            HostAPI api = ReadFresh(new HostAPI());
            List<string> held = DVDProfilerData.CollectionTypeData;
            // The category is added after the first read, so a second ReadData without a reset
            // must not see it.
            api.SetCustomCollectionCategory(4, "Loaned", true, false, false);
            DVDProfilerData.ReadData(api);
            Assert.DoesNotContain("Loaned", DVDProfilerData.CollectionTypeData);
            DVDProfilerData.ResetData();
            // ResetData empties the list object that was already handed out, not only the static
            // reference.
            Assert.Empty(held);
            DVDProfilerData.ReadData(api);
            Assert.Contains("Loaned", DVDProfilerData.CollectionTypeData);
        }

        [Theory]
        [InlineData(0, 1, "TV")]
        [InlineData(3, 1, "Quebec")]
        [InlineData(0, 2, "")]
        [InlineData(9, 0, "")]
        public void GetRatingSystemFindsTheSystemByLocalityAndSystemID(int locality, int system, string expected)
        {
            // An unknown system ID (0, 2) or locality (9) gives an empty name.
            Assert.Equal(expected, Data.GetRatingSystem(locality, system));
        }

        [Theory]
        [InlineData("4", "BBFC", "12A", true, "12", "1")]
        [InlineData("0", "MPAA", "PG-13", true, "13", "0")]
        [InlineData("0", "TV", "R", false, "", "")]
        [InlineData("x", "MPAA", "R", false, "", "")]
        public void GetRatingInfoGivesAgeAndVariantOfTheNamedRating(string locality, string system, string rating, bool found, string age, string variant)
        {
            // A locality text that is not a number ("x") gives false with both outputs empty.
            Assert.Equal(found, Data.GetRatingInfo(locality, system, rating, out string a, out string v));
            Assert.Equal(age, a);
            Assert.Equal(variant, v);
        }

        [Theory]
        [InlineData(0, 0, 0, 0, "", 0)]
        [InlineData(0, 0, 0, 1, "NR", 1)]
        [InlineData(4, 0, 18, 1, "Adult", 10)]
        [InlineData(0, 0, 13, 0, "PG-13", 5)]
        [InlineData(4, 0, 12, 1, "12A", 6)]
        [InlineData(0, 0, 99, 0, "UNKNOWN", 7)]
        public void GetRatingNamesTheRatingOfAgeAndVariant(int locality, int system, int age, int variant, string expected, int index)
        {
            // The out index is the rating's position: 0 for age 0 variant 0, and 7 for an age no
            // rating has, named "UNKNOWN".
            Assert.Equal(expected, Data.GetRating(locality, system, age, variant, out int at));
            Assert.Equal(index, at);
        }

        // Adult is age 18 both ways.
        [Fact]
        public void GetRatingAgeGivesTheAgeOfTheNamedRatingAndAdultIs18()
        {
            Data.GetRatingAge(4, "BBFC", 0, "15", out string age);
            Assert.Equal("15", age);
            // In Film Classification the Adult rating with variant 1 also gives "18".
            Data.GetRatingAge(1, "Film Classification", 1, "Adult", out age);
            Assert.Equal("18", age);
        }

        [Theory]
        [InlineData("United States", "TV", true)]
        [InlineData("United States", "MPAA", false)]
        public void GetRatingsAddsAdultOnlyToASystemWithoutAnAdultRating(string locality, string system, bool adultAdded)
        {
            Localities data = Data;
            LocalitiesLocalityRatingsRating[] own = data.Locality.Single(l => l.Description == locality).Ratings.Single(r => r.Description == system).Rating;
            // GetRatings puts "Missing" and "NR" before the system's own ratings and appends
            // "Adult" only for a system without one.
            List<string> expected = new[] { "Missing", "NR" }.Concat(own.Select(r => r.Name)).ToList();
            if (adultAdded)
                expected.Add("Adult");
            Assert.Equal(expected, data.GetRatings(locality, system));

            LocalitiesLocalityRatingsRating[] list = data.GetRatingsList(locality, system);
            // GetRatingsList starts with the system's own entries unchanged; the added Adult entry
            // has age "18" and variant "1".
            Assert.Equal(own, list.Take(own.Length));
            Assert.Equal(own.Length + (adultAdded ? 1 : 0), list.Length);
            Assert.Equal(adultAdded, list.Last() != null && list.Last().Name == "Adult" && list.Last().Age == "18" && list.Last().Variant == "1");
            // An unknown locality or system gives an empty list from both methods.
            Assert.Empty(data.GetRatings("Nowhere", system));
            Assert.Empty(data.GetRatingsList(locality, "None"));
        }

        [Fact]
        public void GetMaxValuesCountsLocalitiesSystemsAndRatingsWithMissing()
        {
            Data.GetMaxValues(out int localities, out int systems, out int ratings);
            Assert.Equal(8, localities);
            Assert.Equal(2, systems);
            // Most ratings of one locality (United States, 7 + 7) and the "Missing" one.
            Assert.Equal(15, ratings);
        }
    }
}
