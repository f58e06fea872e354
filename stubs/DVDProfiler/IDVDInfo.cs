// Stand-in for the host's profile interface: one profile of the collection.
using System;

namespace Invelos.DVDProfilerPlugin
{
    public interface IDVDInfo
    {
        string GetProfileID();
        void SetProfileID(string profileID);
        /// <summary>
        /// The stored values as one DVD element.
        /// </summary>
        string GetXML(bool full);

        void SetTitle(string title);
        void SetOriginalTitle(string title);
        void SetSortTitle(string title);
        void SetEdition(string edition);
        void SetCollectionNumber(string number);
        /// <summary>
        /// 1 Owned, 2 Ordered, 3 Wish List, 4 to 13 the custom categories.
        /// </summary>
        void SetCollectionType(int collectionType);
        void SetCountAs(int count);
        void SetWishPriority(int priority);
        void SetChangesMadeIndicator(bool changed);
        void SetContributableChangesMade(bool changed);
        void SetExclusion(int id, bool excluded);
        void SetLockByID(int id, bool locked);
        void SetNotes(string notes);
        void SetOverview(string overview);
        void SetEasterEggs(string easterEggs);
        void AddTag(string tag);

        void SetRating(int ratingSystem, int ratingAge, int ratingVariant);
        void GetRating(out int ratingSystem, out int ratingAge, out int ratingVariant);
        void SetRatingDescription(string description);
        string GetRatingDescription();

        void SetColorType(int colorType);
        void SetDimensions(bool dim2D, bool dim3DAnaglyph, bool dim3DBluRay);
        void SetMediaTypes(bool dvd, bool hddvd, bool bluray, bool ultrahd);
        void SetCustomMediaType(string mediaType);
        void SetAspectRatio(string aspectRatio);
        void SetVideoStandard(int standard);
        void SetFormatAnamorphic(bool value);
        void SetFormatFullFrame(bool value);
        void SetFormatPanScan(bool value);
        void SetFormatWidescreen(bool value);
        void SetRegionByID(int region, bool value);
        void SetBDRegions(bool a, bool b, bool c);

        void SetCountryOfOrigin(int index, int country);
        void SetProductionYear(int year);
        void SetDVDReleaseDate(DateTime date);
        void SetRuntime(int minutes);
        void SetLastEdited(DateTime date);
        void SetLoanDue(DateTime date);
        void SetCaseID(int caseType);
        void SetReview(int film, int video, int audio, int extras);

        void SetPurchasePriceValue(double value);
        void SetPurchasePriceCurrency(int currency);
        void SetPurchasePlace(string place);
        void SetPurchasePlaceIsOnline(bool online);
        void SetPurchasePlaceWebsite(string website);
        void SetPurchaseDate(DateTime date);
        void SetSRPValue(double value);
        void SetSRPCurrency(int currency);

        /// <summary>
        /// Audio tracks, genres, studios and media companies are addressed from 1.
        /// </summary>
        void SetAudioTrack(int index, int content, int format, int channels);
        void AddSubtitle(string subtitle);
        void SetFeatureByID(int id, bool value);
        void SetOtherFeatures(string features);
        void SetGenre(int index, int genre);
        void SetStudio(int index, string studio);
        void SetMediaCompany(int index, string company);

        void ClearCast();
        void AddCast(string firstName, string middleName, string lastName, int birthYear, string role, string creditedAs, bool voice, bool uncredited, bool puppeteer);
        void AddCastDivider(string caption, int dividerType);
        void ClearCrew();
        void AddCrew(string firstName, string middleName, string lastName, int birthYear, int creditType, int creditSubtype, string creditedAs);
        void AddCrewDivider(string caption, int dividerType, int creditType);

        void AddDisc(string descriptionSideA, string descriptionSideB, string discIDSideA, string discIDSideB, string labelSideA, string labelSideB, bool dualLayeredSideA, bool dualLayeredSideB, string location, string slot);
        void AddEvent(string firstName, string lastName, int eventType, DateTime timeStamp, string note);

        /// <summary>
        /// Box set: the children's profile IDs.
        /// </summary>
        void AddBoxSetContent(string profileID);
        int GetBoxSetContentCount();
        string GetBoxSetContentByIndex(int index);
    }
}
