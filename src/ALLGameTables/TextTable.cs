/*
 * Holds one text row with its Chinese, English, Japanese and France strings.
 */
namespace ALLGameTables
{
    public class TextTable
    {
        public int ID;
        public string Chinese;
        public string English;
        public string Japanese;
        public string France;

    }
}
