using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.Wizards
{
    /// <summary>
    /// Holds the import settings: the project the model is imported into and the file it comes
    /// from.
    /// </summary>
    public class XMIImportData
    {
        private Entity project;
        private System.String fileName = "";

        public virtual Entity getProject()
        {
            return project;
        }

        public virtual void setProject(Entity value)
        {
            project = value;
        }

        public virtual System.String getProjectName()
        {
            return project.getUniqueName().getName();
        }

        public virtual System.String getFileName()
        {
            return fileName;
        }

        public virtual void setFileName(System.String value)
        {
            fileName = value;
        }
    }
}
