// Stand-in for I2 Localization's TermsPopupAttribute (I2.Loc): an inspector marker on string fields
// holding a term, with an optional category filter. Does nothing here.
using System;

namespace I2.Loc
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TermsPopupAttribute : Attribute
    {
        public string Filter;

        public TermsPopupAttribute(string filter = null)
        {
            Filter = filter;
        }
    }
}
