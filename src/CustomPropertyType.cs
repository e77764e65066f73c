/// <summary>
/// Lists three kinds of custom property: ARRAY, CHILDNODE and COMMANDMEMBER.
/// </summary>
public enum CustomPropertyType
{
    ARRAY,
    CHILDNODE,
    COMMANDMEMBER,
};
