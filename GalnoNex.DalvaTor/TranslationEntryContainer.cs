/*
 * Groups translation entries under a name, location, bit mask and evaluation string, serialized as
 * XML attributes, with the entries written as a child element.
 */
using System.Xml.Serialization;

namespace GalnoNex.DalvaTor
{
    public class TranslationEntryContainer
    {
        [XmlAttribute]
        public string evaluation;
        [XmlAttribute]
        public int location = 0;
        [XmlAttribute]
        public string name = "";
        [XmlAttribute]
        public int bit_mask = 0;

        public TranslationEntryList entries = new TranslationEntryList();
    }
}
