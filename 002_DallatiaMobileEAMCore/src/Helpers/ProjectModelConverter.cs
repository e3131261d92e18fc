using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Converts projects to and from their storage rows: same-named properties are copied, and the
    /// product list is kept in the row as JSON text. A null project or row converts to null.
    /// </summary>
    public static class ProjectModelConverter
    {
        public static ProjectModel DatabaseToProjectModelConversion(ProjectDatabaseModel row)
        {
            if (row == null)
            {
                return null;
            }
            ProjectModel project = ProductModelConverter.CopySameNamed(row, new ProjectModel());
            if (row.products != null)
            {
                project.products = JsonConvert.DeserializeObject<List<ProductModel>>(row.products);
            }
            return project;
        }

        public static ProjectDatabaseModel ProjectToDatabaseModelConversion(ProjectModel project)
        {
            if (project == null)
            {
                return null;
            }
            ProjectDatabaseModel row = ProductModelConverter.CopySameNamed(project, new ProjectDatabaseModel());
            row.products = JsonConvert.SerializeObject(project.products);
            return row;
        }
    }
}
