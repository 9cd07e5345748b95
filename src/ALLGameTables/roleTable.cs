/*
 * One role row. ParseSelect uses Toubu, Shangyi and Xiayi as the number of clothing items to build
 * for each part, reading the row at the centered player ID plus one.
 */
namespace ALLGameTables
{
    public class RoleTable
    {
        public int ID;
        public int Name;
        public string NameIcon;
        public string Icon;
        public string Asset;
        public string Asset2;
        public int Skill1;
        public int Skill2;
        public int Skill3;
        public int Toubu ;
        public int Shangyi;
        public int Xiayi;
        public int EquipID;
        public int Order ;
        public string Des;
        public int TopLevel;
    }
}
