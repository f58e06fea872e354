// Stand-in for the host's API interface: the calls a plug-in makes on the host.
namespace Invelos.DVDProfilerPlugin
{
    public interface IDVDProfilerAPI
    {
        /// <summary>
        /// Registers a menu entry for the plug-in; returns the entry's ID.
        /// </summary>
        int RegisterMenuItem(string menuText, IDVDProfilerPlugin plugin);
        /// <summary>
        /// True when the host runs on a shared remote database.
        /// </summary>
        bool IsSharedRemoteDatabase();

        /// <summary>
        /// Never gives null: for an unknown ID the profile is blank and its GetProfileID() is null.
        /// </summary>
        void DVDByProfileID(out IDVDInfo dvd, string profileID, int a, int b);
        IDVDInfo CreateDVD();
        IDVDInfo GetDisplayedDVD();
        void SaveDVDToCollection(IDVDInfo dvd);
        void RemoveDVDFromCollection(string profileID, bool confirm);
        void SelectDVDByProfileID(string profileID);
        void RequeryDatabase();
        void UpdateProfileInListDisplay(string profileID);
        void ReloadCurrentDVD();
        /// <summary>
        /// Opens the profile editor; true when the user confirms.
        /// </summary>
        bool DisplayDVDEdit(IDVDInfo dvd, bool temporary, bool focus);
        void ShowNotification(string message, string caption);

        /// <summary>
        /// Custom collection category slots 4 to 13; an unused slot gives a null name.
        /// </summary>
        void GetCustomCollectionCategoryInfo(int index, out string name, out bool includeInOwned, out bool trackCollectionNumbers, out bool trackPurchaseInfo);
        /// <summary>
        /// Description of a constant in a group, or null past the end of the group.
        /// </summary>
        string GetDescriptionByConstant(int group, int id, int language);
        /// <summary>
        /// The constant whose description is the text, or -1.
        /// </summary>
        int GetConstantByDescription(int group, string description);
        /// <summary>
        /// The disc ID (16 hex digits) of a Blu-ray in the drive; both flags false when none.
        /// </summary>
        string GetDiscIDFromDrive(string drive, out bool success, out bool isBluRay);
    }
}
