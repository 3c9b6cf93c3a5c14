/*
 * Stores small settings and counters in Unity PlayerPrefs, prefixing every key with "item_". Typed
 * properties wrap private read and write helpers, and every write is followed at once by
 * PlayerPrefs.Save. Reads return a given default when the key is absent. Login name and password
 * use separate keys on the staging and local servers, so those logins and the other server's are
 * kept apart. WriteBool, ReadBool, ClearItem and IsItemExist are public, so other managers can
 * store flags under names of their own.
 */
using Caves.ApplicationManager.Configuration;
using Caves.Data;
using UnityEngine;

namespace Caves.ApplicationManager.Save
{
	public class SaveManager : IManager
	{
	    private const string RateMeShowLeagueKey = "RateMeShowLeague";
	    private const string RateMeClickedKey = "RateMeClicked";

        private string LoginNameKey
        {
            // Evaluated on every access, so a change of ConfigManager.Server switches which stored
            // credentials are read and written.
            get { return AM.I.ConfigManager.Server == Server.Staging || AM.I.ConfigManager.Server == Server.Local ? "LoginNameDev" : "LoginName"; }
        }

        private string LoginPassKey
        {
            get { return AM.I.ConfigManager.Server == Server.Staging || AM.I.ConfigManager.Server == Server.Local ? "LoginPassDev" : "LoginPass"; }
        }

        public string LoginName
        {
            // Returns the string "none" when nothing has been stored.
            get { return ReadString(LoginNameKey, "none"); }
            set { WriteString(LoginNameKey, value); }
        }

        public string LoginPass
        {
            get { return ReadString(LoginPassKey, "none"); }
            set { WriteString(LoginPassKey, value); }
        }

        //ADS
        public int AdGameOversCount
        {
            get { return ReadInt("AdGameOversCount", 0); }
            set { WriteInt("AdGameOversCount", value); }
        }

	    public bool RateMeClicked
	    {
            get { return ReadBool(RateMeClickedKey, false); }
            set { WriteBool(RateMeClickedKey, value); }
        }

	    public int RateMeShowLeague
	    {
            // Defaults to 1, not 0, when never written.
            get { return ReadInt(RateMeShowLeagueKey, 1); }
            set { WriteInt(RateMeShowLeagueKey, value); }
        }

        public int AdNotAvailableCount
        {
            get { return ReadInt("AdNotAvailableCount", 0); }
            set { WriteInt("AdNotAvailableCount", value); }
        }

        public int InfoTip5Count
        {
            get { return ReadInt("InfoTip5Count", 0); }
            set { WriteInt("InfoTip5Count", value); }
        }

        public int TutorialCount
	    {
            get { return ReadInt("TutorialCount", 0); }
            set { WriteInt("TutorialCount", value); }
        }

        public int DomkratCount
	    {
            get { return ReadInt("DomkratCount", 0); }
            set { WriteInt("DomkratCount", value); }
        }

        /// <summary>
        /// Uses HasKey rather than ReadBool, because a read would only return the default and leave
        /// the key absent.
        /// </summary>
        public void Init()
        {
            //по дефолту выключены, но если файл сохранения уже удален - выключаем
            if (!HasKey("EnergyNotification"))
                WriteBool("EnergyNotification", false);
        }

		public void Uninit()
		{
		}

	    private void WriteString(string fieldName, string value)
	    {
	        PlayerPrefs.SetString("item_" + fieldName, value);
            FlushData();
		}

		/// <summary>
		/// Bools are stored as the ints 1 and 0.
		/// </summary>
		public void WriteBool(string fieldName, bool value)
		{
			PlayerPrefs.SetInt("item_" + fieldName, value ? 1 : 0);
			FlushData();
		}

        private void WriteInt(string fieldName, int value)
        {
            PlayerPrefs.SetInt("item_" + fieldName, value);
            FlushData();
        }

        private string ReadString(string fieldName, string defaultV)
        {
            return PlayerPrefs.GetString("item_" + fieldName, defaultV);
        }

        public bool ReadBool(string fieldName, bool defaultV)
        {
            // Only a stored value of exactly 1 reads as true; any other int reads as false.
            return PlayerPrefs.GetInt("item_" + fieldName, defaultV ? 1 : 0) == 1;
        }

        private int ReadInt(string fieldName, int defaultV)
        {
            return PlayerPrefs.GetInt("item_" + fieldName, defaultV);
        }

		/// <summary>
		/// Same check as IsItemExist.
		/// </summary>
		private bool HasKey(string fieldName) {
			return PlayerPrefs.HasKey("item_" + fieldName);
		}

		private void FlushData() {
            PlayerPrefs.Save();
		}

        /// <summary>
        /// Deletes and saves only when the key exists; otherwise nothing happens.
        /// </summary>
        public void ClearItem(string fieldName)
        {
            if (IsItemExist(fieldName))
            {
                PlayerPrefs.DeleteKey("item_" + fieldName);
                FlushData();
            }
        }

        /// <summary>
        /// DeleteAll removes every PlayerPrefs key, including ones without the "item_" prefix, and
        /// no Save follows it here.
        /// </summary>
        public void Clear()
        {
            PlayerPrefs.DeleteAll();
        }

        public bool IsItemExist(string fieldName)
        {
            fieldName = "item_" + fieldName;
            return PlayerPrefs.HasKey(fieldName);
        }
	}
}
