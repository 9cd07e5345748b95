/*
 * Holds one localized name for the equipment in m_EquipId, shared through a single lazily created
 * instance.
 */
using ALLGameTables;



    public class ShowShuoMing {
        public int m_EquipId;
        public string Name = string.Empty;
		private static ShowShuoMing m_Instance = null;
        public static ShowShuoMing Instance {
            get {
                if (m_Instance == null)
                {
					m_Instance = new ShowShuoMing();
                }
                return m_Instance;
            }
        }

        public void ChangeLanguage() {
            int LanguageType = (int)ALLGameTables.ReadAllTables.Instance.LanguageType;
            // An m_EquipId of 0 skips the lookup and keeps the previous Name; otherwise the
            // equipment row's ItemID keys the text table.
            if (m_EquipId != 0) {
                int itemid = ALLGameTables.ReadAllTables.Instance.EquipTables[m_EquipId].ItemID;
                // This string form of the text row stays only when LanguageType is outside 0 to 3;
                // each case below replaces it with one language column.
                Name = string.Empty + ALLGameTables.ReadAllTables.Instance.TextTables[itemid];
                switch (LanguageType) {
                    case 0:
                        Name = ALLGameTables.ReadAllTables.Instance.TextTables[itemid].Chinese;
                        break;
                    case 1:
                        Name = ALLGameTables.ReadAllTables.Instance.TextTables[itemid].English;
                        break;
                    case 2:
                        Name = ALLGameTables.ReadAllTables.Instance.TextTables[itemid].Japanese;
                        break;
                    case 3:
                        Name = ALLGameTables.ReadAllTables.Instance.TextTables[itemid].France;
                        break;
                    default:
                        break;

                }
            }
        }
    }
