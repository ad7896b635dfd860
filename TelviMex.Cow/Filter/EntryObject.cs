/*
 * Exposes one list entry as read-only properties. setEntry overwrites every field from a six-slot
 * array, and ToString prints the fields tab-separated.
 */
using System.Text;
using System;

namespace TelviMex.Cow.Filter
{
    /// <summary>
    /// COM-visible so JsFilter can hand it to the script evaluator as item; the scripts WordFilter
    /// builds read item.name and item.tag.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class EntryObject
    {
        string _type;
        public virtual string type { get { return _type; } }
        string _name;
        public virtual string name { get { return _name; } }
        long _size;
        public virtual long size { get { return _size; } }
        string _tag;
        public virtual string tag { get { return _tag; } }
        DateTime _update;
        public virtual DateTime update { get { return _update; } }
        DateTime _create;
        public virtual DateTime create { get { return _create; } }

        /// <summary>
        /// Slots are 0 type, 1 name, 2 size, 3 tag, 4 update and 5 create. Non-string text becomes
        /// empty and a null size becomes 0. Size must be a boxed long and both dates non-null
        /// DateTimes, or the casts throw.
        /// </summary>
        public void setEntry(object[] entry)
        {
            _type = nonNull(entry[0] as string);
            _name = nonNull(entry[1] as string);
            _size = (entry[2] == null ? 0 : (long)entry[2]);
            _tag = nonNull(entry[3] as string);
            _update = (DateTime)entry[4];
            _create = (DateTime)entry[5];
        }

        private string nonNull(string s) { return s == null ? "" : s; }

        /// <summary>
        /// Printed order differs from slot order, and DateTime.MinValue dates print as empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append(_name);
            buf.Append("\t");
            buf.Append(_type);
            buf.Append("\t");
            buf.Append(_size);
            buf.Append("\t");
            buf.Append(_update == DateTime.MinValue ? "" : _update.ToString());
            buf.Append("\t");
            buf.Append(_create == DateTime.MinValue ? "" : _create.ToString());
            buf.Append("\t");
            buf.Append(_tag);
            return buf.ToString();
        }
    }
}
