/*
 * Holds one numbered section with a code and counts of pictures and documents, and renders it as a
 * semicolon-separated debug string, a run of digits or a three-cell string array.
 */
namespace bravaRen
{
    public class AblaufAbschnitt
    {
        public int Nummer { get; set; }
        public int DirectCode { get; set; }
        public int PictureCount { get; set; }
        public int DocumentCount { get; set; }

        public AblaufAbschnitt(int nummer, int directCode, int pictureCount, int documentCount)
        {
            Nummer = nummer;
            DirectCode = directCode;
            PictureCount = pictureCount;
            DocumentCount = documentCount;
        }

        /// <summary>
        /// The picture and document counts are not set here, so both stay 0.
        /// </summary>
        public AblaufAbschnitt(int nummer, int directCode)
        {
            Nummer = nummer;
            DirectCode = directCode;
        }

        public override string ToString()
        {
            return "AANummer:" + Nummer.ToString() +
                ";DirectCode:" + DirectCode.ToString() +
                ";PictureCount:" + PictureCount.ToString() +
                ";DocumentCount:" + DocumentCount.ToString();
        }

        /// <summary>
        /// The values are joined with no separator, so Nummer 3, PictureCount 12 and DocumentCount
        /// 4 give "3124". DirectCode is left out.
        /// </summary>
        public string ToStringLstViewItem()
        {
            return Nummer.ToString() + PictureCount.ToString() + DocumentCount.ToString();
        }

        /// <summary>
        /// Gives the same three values as separate cells, in the order number, pictures, documents,
        /// with DirectCode omitted.
        /// </summary>
        public string[] ToStringArray()
        {
            return new string[] { Nummer.ToString(), PictureCount.ToString(), DocumentCount.ToString() };
        }
    }
}
