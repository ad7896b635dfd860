/*
 * Tag stored on each list row. It holds the source Item, its list position and a type rank used by
 * ListViewItemSorterEx's type ordering.
 */
using System;
using System.Collections.Generic;
using TelviMex.Cow.ZenleBex;

namespace TelviMex.Cow
{
    class ListViewItemTag : ExtendedListView.ITypeSortable
    {
        static List<string> types;
        
        static ListViewItemTag()
        {
            // The rank is the list position, from dir 0 through urllink 5. An unknown type gets -1
            // from IndexOf, which sorts ahead of dir in ascending order.
            types = new List<string>( new string[]{
                "dir",
                "dirlink",
                "tag",
                "file",
                "filelink",
                "urllink" } );
        }

        public ListViewItemTag(Item item, int listIndex)
        {
            type = item.Type;
            typeIndex = types.IndexOf(type);
            this.item = item;
            index = listIndex;
        }

        public string type;
        public Item item;
        public int index;

        public int typeIndex;
        public int TypeIndex { get { return typeIndex; } }
    }
}
