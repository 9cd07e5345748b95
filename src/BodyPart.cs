// the item table's Part codes
public enum BodyPart
{
    Part_Toubu = 1,
    Part_Shangyi = 2,
    Part_Xiayi = 4,
}
