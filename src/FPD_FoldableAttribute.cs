using UnityEngine;

/// <summary>
/// Inspector attribute storing the name of the bool field passed to its constructor.
/// </summary>
public class FPD_FoldableAttribute : PropertyAttribute
{
    public string FoldVariable;


    public FPD_FoldableAttribute(string boolFoldVariable)
    {
        this.FoldVariable = boolFoldVariable;
    }
}
