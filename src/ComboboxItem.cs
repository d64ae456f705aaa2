/*
 * Holds one entry's name, kind and integer value as a plain value type.
 */
using System.Resources;
using System.Windows.Forms;

namespace ObveVik
{
    internal struct ComboboxItem
    {
        public string Name { get; set; }
        public string Kind { get; set; }
        public int Value { get; set; }
    }
}
