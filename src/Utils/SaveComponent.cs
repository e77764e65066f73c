/*
 * Writes a command to "<description>.xml" in the project's component folder, but only when its
 * description is in ConfirmSaveComponent.confirmedSaveComponents. The command is serialised into a
 * fresh document and first saved as "<description>_temp.xml". An existing file is overwritten only
 * when its InnerXml differs, and a missing one is created. The temporary file is deleted
 * afterwards.
 */
using System;
using System.Linq;
using System.Xml;
using ScenarioBuilder.Forms;
using System.IO;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Utils
{
    class SaveComponent
    {
        private BelmetoCommand command;
        public SaveComponent(BelmetoCommand command)
        {
            this.command = command;

        }

        public void startSaveComponent()
        {
            string commandName = command.GetDescription();

            // An unconfirmed description means nothing is written at all, not even the temporary
            // file.
            if (ConfirmSaveComponent.confirmedSaveComponents.Contains(commandName))
            {
                ///This will get temporary component.
                XmlDocument newDoc = new XmlDocument();
                XmlElement subRoot = command.CreateSubNodeForToXml(newDoc);
                newDoc.AppendChild(subRoot);
                command.toXmlNode(newDoc, subRoot);
                newDoc.Save(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription()+"_temp.xml");
                #region
                if (File.Exists(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + ".xml"))
                {
                    XmlDocument previousDoc = new XmlDocument();
                    previousDoc.Load(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + ".xml");
                    // Reloading the new document from the temporary file puts both sides through a
                    // save and a load, so the InnerXml comparison is between like forms.
                    newDoc.Load(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + "_temp.xml");

                    // Equal content leaves the existing file untouched.
                    if (previousDoc.InnerXml != newDoc.InnerXml)
                    {
                        newDoc.Save(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + ".xml");
                    }
                }
                else
                {
                    newDoc.Save(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + ".xml");
                }
                #endregion
                if(File.Exists(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + "_temp.xml"))
                {
                    ///Delete temporary component.
                    File.Delete(ProjectManager.sManager.GetComponentFolder()+"\\" + command.GetDescription() + "_temp.xml");
                }
            }
        }
    }
}
