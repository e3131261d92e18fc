using System.Collections.Generic;
using System.Reflection;
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Converts products to and from their storage rows: same-named properties are copied, and the
    /// specification dictionaries and the resource list are kept in the rows as JSON text. A null
    /// product or row converts to null.
    /// </summary>
    public static class ProductModelConverter
    {
        public static ProductModel DatabaseToProductModelConversion(ProductDatabaseModel row)
        {
            return row == null ? null : ToProductModel(row, row.GeneralSpecifications, row.ProductSpecification, row.Resources);
        }

        public static ProductModel RecentDatabaseToProductModelConversion(RecentProductDatabaseModel row)
        {
            return row == null ? null : ToProductModel(row, row.GeneralSpecifications, row.ProductSpecification, row.Resources);
        }

        public static ProductDatabaseModel ProductToDatabaseModelConversion(ProductModel product)
        {
            if (product == null)
            {
                return null;
            }
            ProductDatabaseModel row = CopySameNamed(product, new ProductDatabaseModel());
            row.GeneralSpecifications = JsonConvert.SerializeObject(product.GeneralSpecifications);
            row.ProductSpecification = JsonConvert.SerializeObject(product.ProductSpecification);
            row.Resources = JsonConvert.SerializeObject(product.Resources);
            return row;
        }

        public static RecentProductDatabaseModel ProductToRecentDatabaseModelConversion(ProductModel product)
        {
            if (product == null)
            {
                return null;
            }
            RecentProductDatabaseModel row = CopySameNamed(product, new RecentProductDatabaseModel());
            row.GeneralSpecifications = JsonConvert.SerializeObject(product.GeneralSpecifications);
            row.ProductSpecification = JsonConvert.SerializeObject(product.ProductSpecification);
            row.Resources = JsonConvert.SerializeObject(product.Resources);
            return row;
        }

        static ProductModel ToProductModel(object row, string generalSpecifications, string productSpecification, string resources)
        {
            ProductModel product = CopySameNamed(row, new ProductModel());
            if (generalSpecifications != null)
            {
                product.GeneralSpecifications = JsonConvert.DeserializeObject<Dictionary<string, string>>(generalSpecifications);
            }
            if (productSpecification != null)
            {
                product.ProductSpecification = JsonConvert.DeserializeObject<Dictionary<string, string>>(productSpecification);
            }
            if (resources != null)
            {
                product.Resources = JsonConvert.DeserializeObject<List<ResourceModel>>(resources);
            }
            return product;
        }

        /// <summary>
        /// Copies each property of the source to the target property of the same name, ignoring
        /// case, when both have the same type. A null value leaves the target's default.
        /// </summary>
        internal static T CopySameNamed<T>(object source, T target)
        {
            foreach (PropertyInfo from in source.GetType().GetProperties())
            {
                PropertyInfo to = typeof(T).GetProperty(from.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                object value = from.GetValue(source);
                if (to != null && to.CanWrite && to.PropertyType == from.PropertyType && value != null)
                {
                    to.SetValue(target, value);
                }
            }
            return target;
        }
    }
}
