/*
 * Makes CustomClass values show the text from GetDisplayName in property grids while staying
 * expandable; other values or target types go to the base converter.
 */
using System;

class CustomClassConverter : System.ComponentModel.ExpandableObjectConverter
{
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
               System.Globalization.CultureInfo culture, object value, Type destType)
    {
        if (destType == typeof(string) &&
                 value is CustomClass)
        {
            return ((CustomClass)value).GetDisplayName();
        }
        return base.ConvertTo(context, culture, value, destType);
    }
}
