/*
 * A serializable pair that maps an integer value to its translation text, with both fields written
 * as XML attributes.
 */
using System;
using System.Xml.Serialization;

namespace GalnoNex.DalvaTor
{
    [Serializable]
    public class TranslationEntry
    {
        [XmlAttribute]
        public int value;
        [XmlAttribute]
        public string translation;

        public TranslationEntry()
        {
        }

        public TranslationEntry(int val, string trans)
        {
            value = val;
            translation = trans;
        }

    }
}
