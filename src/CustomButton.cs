/*
 * Editor buttons for DevExpress property grid rows, each reacting through its own ButtonClick
 * override. A shared button-pressed handler is routed to _ButtonClick, which acts only when the
 * pressed button has this button's Kind and, for glyph buttons, the same image, and then calls
 * ButtonClick. Subclasses add or remove a child in a command-member array and redraw the grid, or
 * open an if-expression dialog and write the edited text back to its node. The repository-item
 * subclasses let code raise a button click without user input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Controls;


using ScenarioBuilder.Forms;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

public class CustomButton :EditorButton
{
    public BaseRow m_row;
    //------------------ Handle EditorButtons start   -------------------
    public virtual void _ButtonClick(Object sender, ButtonPressedEventArgs e)
    {
        if (e.Button.Kind == Kind)
        {
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                // Every glyph button has Kind Glyph, so the image is what tells them apart; a
                // press on a glyph button with a different image is ignored.
                if (!e.Button.Image.Equals(this.Image))
                    return;
            }
            ButtonClick();
        }
    }

    public virtual void ButtonClick()
    {
    }
    //------------------End Handle EditorButtons  ---------------------
}



/// Button to add new Child 
public class CreateChildButton : CustomButton
{
    public ArrayOfCommandMembersInChildNode m_array;

    public BelmetoCommand m_command;

    public override void ButtonClick()
    {
        this.m_array.AddNew();//In the ArrayOfCommandMembersInChildNode parameter this calls AddNewChild 
        Singleton.s_singleton.GetPropertyGridControl().RedrawGridNow();//This will change something only in the boat grid
        // The main property grid is always redrawn, but the popup grid is redrawn only when one
        // exists.
        if (Singleton.s_singleton.PopupPropertyGrid != null)
        {
            Singleton.s_singleton.PopupPropertyGrid.RedrawGridNow();
        }
    }
}

/// Button to the delete the Child belonging to an array
public class DeleteChildButton : CustomButton
{
    public ArrayOfCommandMembersInChildNode m_array;

    public CommandMembersInChildNode m_childNode;

    public BelmetoCommand m_command;


    public override void ButtonClick()//Removes itself by calling the  ArrayOfCommandMembersInChildNode.RemoveChildNode
    {
        m_array.RemoveChildNode(m_childNode);
        Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
    }
}

////  --------Button to commit changes for the ARRAYS---------
public class MyRepositoryItemButtonEdit : RepositoryItemButtonEdit
{
    public void SimulateClick(DevExpress.XtraEditors.Controls.EditorButton button)
    {
        // Raises the repository item's button-click event for the given button, as if the user had
        // pressed it.
        RaiseButtonClick(new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(button));
    }
}

public class MyRepositoryItemTextEdit : RepositoryItemTextEdit
{
    public virtual void SimulateClick() { }
        
}


public class IfWizardButton : CustomButton
{
    public CommandMember m_expressionNode;
    public List<string> m_variables;
    public Dictionary<string, List<string>> m_thelistofcsvfiles; //To include the CSVfiles in the components


    public List<string> m_scenarioVariables;
    public IfWizardButton(CommandMember expressionNode)
    {
        m_expressionNode = expressionNode;
    }
    public override void ButtonClick()
    {
        // With no expression node, the click does nothing.
        if (m_expressionNode != null)
        {
            IfExpressionForm ifForm = new IfExpressionForm();
            string expressionText = m_expressionNode.GetValue();
            ifForm.ExpressionText = expressionText;
            ifForm.VariableList = m_variables;
            ifForm.ScenarioVariables = m_scenarioVariables;
            // Only an OK result writes the edited expression back; cancelling leaves the node's
            // value unchanged.
            if (DialogResult.OK == ifForm.ShowDialog())
            {
                expressionText = ifForm.ExpressionText;
                m_expressionNode.SetValue(expressionText,true);
            }
        }
    }
}
