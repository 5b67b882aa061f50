/*
 * A list of translation entries, searched for the first entry whose value matches, or null.
 */
using System.Collections.Generic;

namespace GalnoNex.DalvaTor
{
    public class TranslationEntryList : List<TranslationEntry>
    {
        public TranslationEntry FindByValue(int value)
        {
            return Find(t => t.value == value);
        }
    }
}
