using System;
using System.Collections;
using System.ComponentModel;

/// <summary>
/// The rows the property grid shows for one command: a list of CustomProperty. The grid reads the
/// rows through ICustomTypeDescriptor, one CustomPropertyDescriptor per visible property, so a
/// CustomClass held as the value of another property opens as a nested set of rows.
/// </summary>
[TypeConverter(typeof(CustomClassConverter))]
public class CustomClass : CollectionBase, ICustomTypeDescriptor
{
    public void Add(CustomProperty value)
    {
        List.Add(value);
    }

    public CustomProperty this[int index]
    {
        get { return (CustomProperty)List[index]; }
    }

    /// <summary>
    /// Properties that show the same member more than once in one class (the elements of an
    /// array) are numbered: this gives the zero-based position of the property among those with
    /// its member's name, or -1 when the name occurs once or the property wraps no member.
    /// </summary>
    public int GetIndexOf(CustomProperty property)
    {
        if (property.CommandMemberBase == null)
        {
            return -1;
        }
        string name = property.CommandMemberBase.GetName();
        int index = -1;
        int count = 0;
        foreach (CustomProperty p in List)
        {
            if (p.CommandMemberBase != null && p.CommandMemberBase.GetName() == name)
            {
                if (p == property)
                {
                    index = count;
                }
                count++;
            }
        }
        return count > 1 ? index : -1;
    }

    /// <summary>
    /// The text a nested class shows in its parent row: the values of its rows joined with ", ";
    /// a picture shows in its own row only.
    /// </summary>
    public object GetDisplayName()
    {
        string text = "";
        foreach (CustomProperty p in List)
        {
            object value = p.Value;
            CustomClass nested = value as CustomClass;
            string part = nested != null ? nested.GetDisplayName().ToString() : value is System.Drawing.Image ? "" : Convert.ToString(value);
            if (part.Length > 0)
            {
                text += (text.Length > 0 ? ", " : "") + part;
            }
        }
        return text;
    }

    #region ICustomTypeDescriptor

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
        PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
        foreach (CustomProperty p in List)
        {
            if (p.Visible)
            {
                properties.Add(new CustomPropertyDescriptor(p, attributes));
            }
        }
        return properties;
    }

    public PropertyDescriptorCollection GetProperties()
    {
        return GetProperties(new Attribute[0]);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
        return this;
    }

    public AttributeCollection GetAttributes()
    {
        return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetClassName()
    {
        return TypeDescriptor.GetClassName(this, true);
    }

    public string GetComponentName()
    {
        return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
        return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
        return TypeDescriptor.GetDefaultProperty(this, true);
    }

    public object GetEditor(Type editorBaseType)
    {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
        return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public EventDescriptorCollection GetEvents()
    {
        return TypeDescriptor.GetEvents(this, true);
    }

    #endregion
}
