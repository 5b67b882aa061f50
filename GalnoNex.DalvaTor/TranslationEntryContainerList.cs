/*
 * A list of translation containers. The location lookup returns every match, possibly an empty
 * list, while the name lookup returns the first match or null.
 */
using System;
using System.Collections.Generic;

namespace GalnoNex.DalvaTor
{
    [Serializable]
    public class TranslationEntryContainerList : List<TranslationEntryContainer>
    {
        public List<TranslationEntryContainer> FindAllByLocation(int loc)
        {
            return FindAll(t => t.location == loc);
        }

        public TranslationEntryContainer FindByName(string name)
        {
            return Find(t => t.name == name);
        }
    }
}
