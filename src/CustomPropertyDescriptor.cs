using System;
using System.ComponentModel;

/// <summary>
/// One grid row: describes a CustomProperty to the property grid. Reads and writes go through
/// CustomProperty.Value, which turns the text, check and colour values of the grid into member
/// values and notifies the command.
/// </summary>
public class CustomPropertyDescriptor : PropertyDescriptor
{
    public CustomProperty m_Property;

    public CustomPropertyDescriptor(CustomProperty property, Attribute[] attributes)
        : base(property.Name, attributes)
    {
        m_Property = property;
    }

    public override string DisplayName
    {
        get { return m_Property.Name; }
    }

    public override string Description
    {
        get { return m_Property.CommandMemberBase != null ? m_Property.CommandMemberBase.GetHelp() : ""; }
    }

    public override Type ComponentType
    {
        get { return typeof(CustomClass); }
    }

    public override bool IsReadOnly
    {
        get { return m_Property.ReadOnly; }
    }

    /// <summary>
    /// The type of the current value: bool for check boxes, Color, Image, a nested CustomClass or
    /// string.
    /// </summary>
    public override Type PropertyType
    {
        get
        {
            object value = m_Property.Value;
            return value != null ? value.GetType() : typeof(string);
        }
    }

    public override object GetValue(object component)
    {
        return m_Property.Value;
    }

    public override void SetValue(object component, object value)
    {
        m_Property.Value = value;
    }

    /// <summary>
    /// Values have no default to go back to; undo restores earlier values instead.
    /// </summary>
    public override bool CanResetValue(object component)
    {
        return false;
    }

    public override void ResetValue(object component)
    {
        throw new NotSupportedException();
    }

    public override bool ShouldSerializeValue(object component)
    {
        return false;
    }
}
