/*
 * Turns a search response dictionary into a list of ProductModel objects, one per entry of the
 * nested document array. Each document's content is an array of name/value pairs, and a long
 * if/else chain dispatches each pair by name. Simple pairs set scalar fields. Attribute pairs
 * unwrap JSON nested in strings, through ATR_GRP_TYPE and ATR_GRP, into specifications, images or
 * resources. Many steps try one JSON shape and, inside the catch, retry with another, such as a
 * single object or an array. Pairs run in array order, so later pairs can overwrite earlier
 * fields, and ParentFlag is derived only after every pair of a document has been handled.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// search result processing class
    /// </summary>
    public class SearchResultParser
    {
        /// <summary>
        /// search result parsing method
        /// </summary>
        /// <param name="result">dictonary</param>
        /// <returns>search result entity</returns>
        public static List<ProductModel> ParseSearchResult(Dictionary<string, object> result)
        {
            // Results build up here in document order, and one ProductModel is added per document
            // even when every pair inside it failed to parse.
            List<ProductModel> lstSearchResult = new List<ProductModel>();

            // The key itself must be present, because indexing a missing key throws
            // KeyNotFoundException to the caller and nothing here catches it. A present but null
            // value returns null rather than an empty list, so callers must handle both outcomes.
            if (result["searchResults"] == null)
            {
                return null;
            }
            else
            {
                // The value's ToString text must be a JSON object holding a document array. This
                // ToString-then-parse step repeats at every nesting level below, so it works both
                // when a value is a JSON string and when it is a parsed Json.NET token, whose
                // ToString yields its JSON.
                Dictionary<string, object> searchResult
                     = JsonConvert.DeserializeObject<Dictionary<string, object>>(result["searchResults"].ToString());

                // These steps, and the content parse below, sit outside any try, so a malformed
                // document array or a document without a content key ends the whole call with an
                // exception.
                var documents
                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(searchResult["document"].ToString());

                foreach (Dictionary<string, object> product in documents)
                {
                    // Every product field comes from walking this array of small dictionaries,
                    // each expected to carry a name key and a value key.
                    Dictionary<string, string>[] productVariables =
                        JsonConvert.DeserializeObject<Dictionary<string, string>[]>(product["content"].ToString());

                    ProductModel dallatiaProduct = new ProductModel();

                    // Pairs are handled in array order, so the later pair wins whenever two pairs
                    // write the same field. For example, a Description pair placed after Mktg_Desc
                    // replaces the overview, and a Catalog_number pair placed after Global_Attrs
                    // replaces the catalog number taken from Product Identifiers.
                    foreach (Dictionary<string, string> dictVal in productVariables)
                    {
                        // This try covers a single pair. A missing key, a parse error or any other
                        // exception ends work on that pair only and is logged, and the loop moves
                        // on to the next pair with the fields already set kept.
                        try
                        {
                            if (dictVal["name"] == "Mktg_Desc")
                            {
                                // An empty or null marketing description is stored as "--". The
                                // Taxonomy_Attrs branch treats "--" the same as empty and may then
                                // replace it with the product family details.
                                dallatiaProduct.Overview = !string.IsNullOrEmpty(dictVal["value"]) ? dictVal["value"] : "--";
                            }
                            else if (dictVal["name"] == "Inventory_id" || dictVal["name"] == "PF_Inv_Id")
                            {
                                // Both inventory names feed the same field. An empty value leaves
                                // any earlier catalog number in place instead of clearing it.
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    dallatiaProduct.catalogNumber = dictVal["value"];
                                }
                            }
                            else if (dictVal["name"] == "Global_Attrs")
                            {
                                // The value is JSON nested three deep: an object whose
                                // ATR_GRP_TYPE holds an object whose ATR_GRP holds the array of
                                // attribute groups. Taxonomy_Attrs, Images and Documents unwrap
                                // their values the same way. Here, a failure at any level abandons
                                // the whole pair.
                                var globalAttr
                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>
                                        (JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>
                                        (dictVal["value"])["ATR_GRP_TYPE"].ToString())["ATR_GRP"].ToString());

                                foreach (Dictionary<string, object> atrGrp in globalAttr)
                                {
                                    // A group without a Label key throws at this point, outside
                                    // the per-case try blocks, which ends the whole Global_Attrs
                                    // pair and skips every group after it.
                                    var labelValue = atrGrp["Label"].ToString();

                                    // Each case expects its own shape. Single-attribute groups
                                    // hold one Label/content object in ATR_NM, while warranty,
                                    // compliance, certification and publish groups hold rows under
                                    // ATR_MULTI_ROW. Each case has its own try, so one malformed
                                    // group does not stop the groups after it.
                                    switch (labelValue)
                                    {
                                        case "Product Name Details":
                                            try
                                            {
                                                // ATR_NM must be a single JSON object here. If it is
                                                // an array, the parse fails, the message is logged,
                                                // and no specification is added for this group.
                                                Dictionary<string, string> myObject =
                                                    JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                                // The entry is keyed by the attribute's own Label,
                                                // not by the group label used to pick this case.
                                                dallatiaProduct.GeneralSpecifications.Add(myObject["Label"], myObject["content"]);
                                            }
                                            catch (Exception ex)
                                            {
                                                System.Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Product Identifiers":
                                            try
                                            {
                                                Dictionary<string, string> myObject =
                                                    JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                                dallatiaProduct.GeneralSpecifications.Add(myObject["Label"], myObject["content"]);

                                                // Besides the specification entry, the identifier's
                                                // content overrides any catalog number set by an
                                                // earlier inventory pair.
                                                dallatiaProduct.catalogNumber = myObject["content"];
                                            }
                                            catch (Exception ex)
                                            {
                                                System.Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Catalog_Number":
                                            try
                                            {
                                                Dictionary<string, string> myObject =
                                                    JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                                dallatiaProduct.GeneralSpecifications.Add(myObject["Label"], myObject["content"]);

                                                // Handled exactly like Product Identifiers: the
                                                // content becomes both a specification entry and the
                                                // catalog number.
                                                dallatiaProduct.catalogNumber = myObject["content"];
                                            }
                                            catch (Exception ex)
                                            {
                                                System.Console.WriteLine(ex.Message);
                                            }
                                            break;

                                        case "Dimensional Details":
                                            try
                                            {
                                                // Dimensional details arrive as an array of
                                                // attributes. Only the five labels listed below are
                                                // copied, each under its own label, and every other
                                                // label is ignored.
                                                Dictionary<string, string>[] myObject =
                                                    JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());

                                                foreach (Dictionary<string, string> attribute in myObject)
                                                {
                                                    switch (attribute["Label"])
                                                    {
                                                        case "Product Height":
                                                            dallatiaProduct.GeneralSpecifications.Add(attribute["Label"], attribute["content"]);
                                                            break;
                                                        case "Product Length":
                                                            dallatiaProduct.GeneralSpecifications.Add(attribute["Label"], attribute["content"]);
                                                            break;
                                                        case "Product Width":
                                                            dallatiaProduct.GeneralSpecifications.Add(attribute["Label"], attribute["content"]);
                                                            break;
                                                        case "Product Weight":
                                                            dallatiaProduct.GeneralSpecifications.Add(attribute["Label"], attribute["content"]);
                                                            break;
                                                        case "Product Length/Depth":
                                                            dallatiaProduct.GeneralSpecifications.Add(attribute["Label"], attribute["content"]);
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Warranty Details":
                                            try
                                            {
                                                // Warranty groups nest one level further:
                                                // ATR_MULTI_ROW is an object whose ATR_NM is the
                                                // attribute array.
                                                var myObject1 =
                                                    JsonConvert.DeserializeObject<Dictionary<string, object>> (atrGrp["ATR_MULTI_ROW"].ToString());

                                                Dictionary<string, string>[] myObject
                                                    = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(myObject1["ATR_NM"].ToString());

                                                foreach (Dictionary<string, string> val in myObject)
                                                {
                                                    // Only the first attribute labelled Warranty is
                                                    // copied. The loop stops there, and no other
                                                    // attribute in the row is stored.
                                                    if (val["Label"] == "Warranty")
                                                    {
                                                        dallatiaProduct.GeneralSpecifications.Add(val["Label"], val["content"]);
                                                        break;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Compliance Details":
                                            string strCompliance;
                                            try
                                            {
                                                // Here ATR_MULTI_ROW is an array of rows, each with
                                                // its own single ATR_NM object, unlike the warranty
                                                // shape above.
                                                var myObject
                                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>
                                                        (atrGrp["ATR_MULTI_ROW"].ToString());

                                                // Rows are joined with a newline after each one. For
                                                // two rows with contents A and B, the text builds to
                                                // "A\nB\n", and the trim below leaves "A\nB".
                                                strCompliance = "";
                                                foreach (Dictionary<string, object> lstCompliances in myObject)
                                                {
                                                    Dictionary<string, string> dictCompliances =
                                                        JsonConvert.DeserializeObject<Dictionary<string, string>>(lstCompliances["ATR_NM"].ToString());

                                                    strCompliance += dictCompliances["content"] + "\n";
                                                }

                                                // This drops the trailing newline. With no rows the
                                                // string is empty, so Remove throws, the catch logs
                                                // it, and no Compliances entry is added.
                                                strCompliance = strCompliance.Remove(strCompliance.Length - 1, 1);

                                                // The entry is stored under the fixed key
                                                // Compliances rather than under a label taken from
                                                // the data.
                                                dallatiaProduct.GeneralSpecifications.Add("Compliances", strCompliance);
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Certification Details":
                                            string strCertification;
                                            try
                                            {
                                                // This uses the same row shape and newline join as
                                                // the compliance case, and the result is stored
                                                // under the fixed key Certifications.
                                                var myObject
                                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>
                                                        (atrGrp["ATR_MULTI_ROW"].ToString());

                                                strCertification = "";
                                                foreach (Dictionary<string, object> lstCertifications in myObject)
                                                {
                                                    Dictionary<string, string> dictCertifications =
                                                        JsonConvert.DeserializeObject<Dictionary<string, string>>(lstCertifications["ATR_NM"].ToString());

                                                    strCertification += dictCertifications["content"] + "\n";
                                                }

                                                // As in the compliance case, an empty row array
                                                // leaves an empty string here, Remove throws, and no
                                                // Certifications entry is added.
                                                strCertification = strCertification.Remove(strCertification.Length - 1, 1);

                                                dallatiaProduct.GeneralSpecifications.Add("Certifications", strCertification);
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex.Message);
                                            }
                                            break;
                                        case "Publish Systems Details":
                                            try
                                            {
                                                // The first attempt expects the warranty-style
                                                // shape: an object whose ATR_NM is an attribute
                                                // array.
                                                var myObject1 =
                                                    JsonConvert.DeserializeObject<Dictionary<string, object>>(atrGrp["ATR_MULTI_ROW"].ToString());

                                                Dictionary<string, string>[] myObject
                                                    = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(myObject1["ATR_NM"].ToString());

                                                // Every attribute up to and including the first
                                                // Manufacturing Id is copied into the
                                                // specifications. The loop stops after that one, so
                                                // attributes after it are not stored.
                                                foreach (Dictionary<string, string> val in myObject)
                                                {
                                                    if (val["Label"] == "Manufacturing Id")
                                                    {
                                                        dallatiaProduct.GeneralSpecifications.Add(val["Label"], val["content"]);

                                                        // The manufacturing id is also kept on its own
                                                        // field, separate from the specification entry.
                                                        dallatiaProduct.manufacturId = val["content"];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        dallatiaProduct.GeneralSpecifications.Add(val["Label"], val["content"]);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // The retry expects the compliance-style shape: an
                                                // array of rows, each holding an attribute array in
                                                // ATR_NM. Entries the first attempt added before
                                                // failing stay in place. Only Manufacturing Id is
                                                // copied on this path, and the break ends the scan
                                                // of the current row only, so a later row can reach
                                                // it again. An error in this retry is not caught
                                                // locally and ends the Global_Attrs pair at the
                                                // per-pair catch.
                                                Console.WriteLine(ex.Message);

                                                var myObject =
                                                    JsonConvert.DeserializeObject<Dictionary<string, object>[]>(atrGrp["ATR_MULTI_ROW"].ToString());

                                                foreach (Dictionary<string, object> val1 in myObject)
                                                {
                                                    var val =
                                                    JsonConvert.DeserializeObject<Dictionary<string, object>[]>(val1["ATR_NM"].ToString());

                                                    foreach (Dictionary<string, object> val2 in val)
                                                    {
                                                        if (val2["Label"].ToString() == "Manufacturing Id")
                                                        {
                                                            dallatiaProduct.GeneralSpecifications.Add(val2["Label"].ToString(), val2["content"].ToString());

                                                            dallatiaProduct.manufacturId = val2["content"].ToString();
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        default:
                                            try
                                            {
                                                // Groups with any other label first try the
                                                // single-object shape in ATR_NM and store it under
                                                // the attribute's own label.
                                                Dictionary<string, string>
                                                    myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                                dallatiaProduct.GeneralSpecifications.Add(myObject["Label"], myObject["content"]);
                                            }
                                            catch (Exception ex)
                                            {
                                                // On failure, a group with ATR_MULTI_ROW is read as
                                                // the warranty-style object whose ATR_NM is an
                                                // array; otherwise ATR_NM itself is read as an
                                                // array. In both cases every attribute is copied
                                                // under its own label. A failure here is logged and
                                                // the group is skipped, keeping entries already
                                                // added.
                                                try
                                                {
                                                    if (atrGrp.ContainsKey("ATR_MULTI_ROW"))
                                                    {
                                                        var myObject1 = JsonConvert.DeserializeObject<Dictionary<string, object>>(atrGrp["ATR_MULTI_ROW"].ToString());

                                                        Dictionary<string, string>[] myObject = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(myObject1["ATR_NM"].ToString());

                                                        foreach (Dictionary<string, string> val in myObject)
                                                        {
                                                            dallatiaProduct.GeneralSpecifications.Add(val["Label"], val["content"]);
                                                        }
                                                    }
                                                    else if (atrGrp.ContainsKey("ATR_NM"))
                                                    {
                                                        Dictionary<string, string>[]
                                                        myObject = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());

                                                        foreach (Dictionary<string, string> val in myObject)
                                                        {
                                                            dallatiaProduct.GeneralSpecifications.Add(val["Label"], val["content"]);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    Console.WriteLine(ex.Message);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            else if (dictVal["name"] == "Taxonomy_Attrs")
                            {
                                // Taxonomy attributes go to ProductSpecification rather than
                                // GeneralSpecifications, unwrapped through the same ATR_GRP_TYPE
                                // and ATR_GRP levels as Global_Attrs.
                                Dictionary<string, object>[] globalAttr
                                = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>
                                    (dictVal["value"])["ATR_GRP_TYPE"].ToString())["ATR_GRP"].ToString());

                                foreach (Dictionary<string, object> atrGrp in globalAttr)
                                {
                                    // If the array retry in the catch below also fails, the
                                    // exception reaches the per-pair catch, and the remaining
                                    // groups of this pair are skipped.
                                    try
                                    {
                                        // The overview is filled from the product family only when
                                        // no earlier pair supplied one, so a non-empty Mktg_Desc
                                        // takes precedence. A later Description pair still
                                        // overwrites whatever is set here.
                                        if (string.IsNullOrEmpty(dallatiaProduct.Overview) || dallatiaProduct.Overview.Equals("--"))
                                        {
                                            // The group label and the attribute label below are
                                            // matched case-insensitively, unlike most label checks
                                            // in this method.
                                            if (atrGrp["Label"].ToString().Equals("Product Family Description", StringComparison.OrdinalIgnoreCase))
                                            {
                                                var myObject = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());

                                                foreach (Dictionary<string, string> val in myObject)
                                                {
                                                    // Each matching attribute overwrites the overview,
                                                    // so the last match wins. Only the first match
                                                    // becomes the Product Name specification, because
                                                    // the ContainsKey check blocks later additions, as
                                                    // well as one that was already set from
                                                    // Global_Attrs.
                                                    if (val["Label"].ToString().Equals("Product family details", StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        dallatiaProduct.Overview = val["content"].ToString();

                                                        if (!dallatiaProduct.GeneralSpecifications.ContainsKey("Product Name"))
                                                        {
                                                            dallatiaProduct.GeneralSpecifications.Add("Product Name", dallatiaProduct.Overview);
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A multi-row group is stored under its own label, with one
                                        // row a line.
                                        if (atrGrp.ContainsKey("ATR_MULTI_ROW"))
                                        {
                                            // The product family group is not consumed by the
                                            // overview step above. Execution continues here, and
                                            // the same group is also stored in
                                            // ProductSpecification.
                                            var myObject = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(atrGrp["ATR_MULTI_ROW"].ToString());

                                            string data = "";
                                            foreach (Dictionary<string, object> val in myObject)
                                            {
                                                Dictionary<string, string> myObject1 = JsonConvert.DeserializeObject<Dictionary<string, string>>(val["ATR_NM"].ToString());

                                                data += myObject1["content"] + "\n";
                                            }

                                            // This removes the trailing newline from the join. An
                                            // empty row array leaves an empty string, so Remove
                                            // throws and the group goes to the catch below, which
                                            // then reads ATR_NM as an array.
                                            data = data.Remove(data.Length - 1, 1);

                                            dallatiaProduct.ProductSpecification.Add(atrGrp["Label"].ToString(), data);
                                        }
                                        else
                                        {
                                            // Without multiple rows, ATR_NM is tried as one object
                                            // keyed by its own Label. An array there fails, and
                                            // the catch reads it as an array instead.
                                            Dictionary<string, string>
                                    myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                            dallatiaProduct.ProductSpecification.Add(myObject["Label"], myObject["content"]);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This is the fallback for groups whose ATR_NM is an
                                        // array: every attribute is copied under its own label.
                                        // The overview step above may already have run for this
                                        // group before the failure.
                                        Dictionary<string, string>[] myObject = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());

                                        foreach (Dictionary<string, string> val in myObject)
                                        {
                                            dallatiaProduct.ProductSpecification.Add(val["Label"], val["content"]);
                                        }
                                    }
                                }
                            }
                            else if (dictVal["name"] == "Images")
                            {
                                // The first attempt expects an array of groups under ATR_GRP, each
                                // with an ATR_NM array. The catch expects a different shape, with
                                // attributes placed directly under ATR_GRP's ATR_NM.
                                try
                                {
                                    var globalAttr
                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>(JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>
                                        (dictVal["value"])["ATR_GRP_TYPE"].ToString())["ATR_GRP"].ToString());

                                    foreach (Dictionary<string, object> atrGrp in globalAttr)
                                    {
                                        // A group whose ATR_NM is not an array gets null here and
                                        // is skipped, rather than failing the whole pair.
                                        Dictionary<string, string>[] myObject;
                                        try
                                        {
                                            myObject = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());
                                        }
                                        catch (Exception ex)
                                        {
                                            myObject = null;
                                        }

                                        if (myObject != null)
                                        {
                                            // The label is read with as string, so a non-string
                                            // Label value becomes null and falls to the default
                                            // case.
                                            switch (atrGrp["Label"] as string)
                                            {
                                                case "Image Left":
                                                    // The URL comes from the attribute at index 14, so
                                                    // the array must hold at least fifteen entries.
                                                    // Fewer entries throws, which sends the whole pair
                                                    // to the second shape in the catch below, and the
                                                    // appID query suffix is appended directly.
                                                    dallatiaProduct.ImageLeft = myObject[14]["content"];
                                                    dallatiaProduct.ImageLeft = dallatiaProduct.ImageLeft + "?appID=DallatiaAssetManager";
                                                    break;

                                                case "Image Primary":
                                                    // The primary image uses the same index and gets the
                                                    // suffix here, so the suffix check after the loop
                                                    // leaves it as it is.
                                                    dallatiaProduct.productImage = myObject[14]["content"];
                                                    dallatiaProduct.productImage = dallatiaProduct.productImage + "?appID=DallatiaAssetManager";
                                                    break;

                                                case "Image Right":
                                                    dallatiaProduct.ImageRight = myObject[14]["content"];
                                                    dallatiaProduct.ImageRight = dallatiaProduct.ImageRight + "?appID=DallatiaAssetManager";
                                                    break;
                                                case "Image Other":
                                                    // Only the first attribute is checked. Its URL
                                                    // becomes the authentication image only when it
                                                    // contains _EPAS in any letter case. Otherwise the
                                                    // field is cleared, so the fallback below fills it
                                                    // with the primary image.
                                                    if (myObject[0]["content"].IndexOf("_EPAS", StringComparison.OrdinalIgnoreCase) >= 0)
                                                    {
                                                        dallatiaProduct.ProdAuthImage = myObject[0]["content"];
                                                        dallatiaProduct.ProdAuthImage = dallatiaProduct.ProdAuthImage + "?appID=DallatiaAssetManager";
                                                    }
                                                    else
                                                    {
                                                        dallatiaProduct.ProdAuthImage = string.Empty;
                                                    }
                                                    break;

                                                default:
                                                    // Any other label, including a null one, also writes
                                                    // ImageLeft, so an unlabelled group that comes after
                                                    // Image Left replaces it.
                                                    dallatiaProduct.ImageLeft = myObject[14]["content"];
                                                    dallatiaProduct.ImageLeft = dallatiaProduct.ImageLeft + "?appID=DallatiaAssetManager";
                                                    break;
                                            }
                                        }
                                    }
                                    // The query suffix is added here only to a primary image that
                                    // does not already carry it.
                                    if (!string.IsNullOrEmpty(dallatiaProduct.productImage) && !dallatiaProduct.productImage.EndsWith("?appID=DallatiaAssetManager"))
                                    {
                                        dallatiaProduct.productImage = dallatiaProduct.productImage + "?appID=DallatiaAssetManager";
                                    }

                                    // Empty side and authentication images fall back to the
                                    // primary image, so they are empty after this point only
                                    // when the primary image is.
                                    if (string.IsNullOrEmpty(dallatiaProduct.ProdAuthImage))
                                    {
                                        dallatiaProduct.ProdAuthImage = dallatiaProduct.productImage;
                                    }

                                    if (string.IsNullOrEmpty(dallatiaProduct.ImageLeft))
                                    {
                                        dallatiaProduct.ImageLeft = dallatiaProduct.productImage;
                                    }

                                    if (string.IsNullOrEmpty(dallatiaProduct.ImageRight))
                                    {
                                        dallatiaProduct.ImageRight = dallatiaProduct.productImage;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // In this shape ATR_GRP is an object rather than an array, and
                                    // its ATR_NM holds the attributes directly, each with Label
                                    // and content.
                                    Console.WriteLine(ex.Message);
                                    var globalAttr
                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>
                                    (
                                        JsonConvert.DeserializeObject<Dictionary<string, object>>
                                        (
                                         JsonConvert.DeserializeObject<Dictionary<string, object>>
                                         (
                                            JsonConvert.DeserializeObject<Dictionary<string, object>>
                                            (
                                                dictVal["value"]
                                            )["ATR_GRP_TYPE"].ToString()
                                         )["ATR_GRP"].ToString()
                                        )["ATR_NM"].ToString()
                                    );

                                    // Only the Image Primary Native%20File attribute is used. Its
                                    // content, with the suffix appended, becomes the primary, left
                                    // and right images together, overwriting anything the first
                                    // attempt set before it failed. An error here ends the pair at
                                    // the per-pair catch.
                                    foreach (Dictionary<string, object> atrGrp in globalAttr)
                                    {
                                        switch (atrGrp["Label"] as string)
                                        {
                                            case "Image Primary Native%20File":
                                                dallatiaProduct.productImage = atrGrp["content"].ToString() + "?appID=DallatiaAssetManager";
                                                dallatiaProduct.ImageLeft = atrGrp["content"].ToString() + "?appID=DallatiaAssetManager";
                                                dallatiaProduct.ImageRight = atrGrp["content"].ToString() + "?appID=DallatiaAssetManager";
                                                break;
                                        }
                                    }

                                    if (string.IsNullOrEmpty(dallatiaProduct.ProdAuthImage))
                                    {
                                        // The primary image URL already carries the suffix.
                                        dallatiaProduct.ProdAuthImage = dallatiaProduct.productImage;
                                    }
                                }
                            }
                            else if (dictVal["name"] == "Documents")
                            {
                                // Document groups become ResourceModel entries named by the group
                                // label. Each entry holds DocumentModel items built from the
                                // Label, content and Language keys.
                                Dictionary<string, object>[] globalAttr
                                    = JsonConvert.DeserializeObject<Dictionary<string, object>[]>
                                        (JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>
                                        (dictVal["value"])["ATR_GRP_TYPE"].ToString())["ATR_GRP"].ToString());

                                foreach (Dictionary<string, object> atrGrp in globalAttr)
                                {
                                    try
                                    {
                                        // The first attempt reads ATR_NM as one document object.
                                        // An array, or any missing key, sends the group to the
                                        // catch, which rebuilds the list from an array.
                                        var myObject
                                                 = JsonConvert.DeserializeObject<Dictionary<string, string>>(atrGrp["ATR_NM"].ToString());

                                        List<DocumentModel> documentList =
                                        new List<DocumentModel>()
                                        {
                                            new DocumentModel()
                                            {
                                                DocumentName = myObject["Label"],
                                                Url = myObject["content"],
                                                Language = myObject["Language"],
                                            }
                                        };

                                        // Merging only considers the most recently added resource.
                                        // When consecutive groups share a label, their documents
                                        // are appended to that resource, skipping any whose name
                                        // is already in its list. LastOrDefault yields null on an
                                        // empty list, so the first group takes the else branch.
                                        if (atrGrp["Label"].ToString() == dallatiaProduct.Resources.LastOrDefault()?.ResourceName)
                                        {
                                            var resource = dallatiaProduct.Resources.Last();

                                            foreach (var doc in documentList)
                                            {
                                                bool flag = false;
                                                foreach (var exDoc in resource.DocumentList)
                                                {
                                                    if (exDoc.DocumentName == doc.DocumentName)
                                                    {
                                                        flag = true;
                                                        break;
                                                    }
                                                }

                                                if (!flag)
                                                {
                                                    resource.DocumentList.Add(doc);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ResourceModel resource = new ResourceModel
                                            {
                                                ResourceName = atrGrp["Label"].ToString(),
                                                DocumentList = documentList
                                            };

                                            // A label that matches an earlier resource but not the
                                            // last one is dropped, because no merge happens for it
                                            // and the Any check keeps names unique. With labels A,
                                            // B, A in that order, the third group's documents are
                                            // discarded.
                                            if (!dallatiaProduct.Resources.Any(x => x.ResourceName == resource.ResourceName))
                                            {
                                                dallatiaProduct.Resources.Add(resource);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This applies the same merge logic to groups whose ATR_NM
                                        // is an array of documents. An error here is not caught
                                        // locally and ends the Documents pair at the per-pair
                                        // catch.
                                        List<DocumentModel> documentList =
                                        new List<DocumentModel>();

                                        var myObject
                                                 = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(atrGrp["ATR_NM"].ToString());

                                        foreach (Dictionary<string, string> objVal in myObject)
                                        {
                                            documentList.Add(new DocumentModel()
                                            {
                                                DocumentName = objVal["Label"],
                                                Url = objVal["content"],
                                                Language = objVal["Language"],
                                            });
                                        }

                                        if (atrGrp["Label"].ToString() == dallatiaProduct.Resources.LastOrDefault()?.ResourceName)
                                        {
                                            var resource = dallatiaProduct.Resources.Last();

                                            foreach (var doc in documentList)
                                            {
                                                bool flag = false;
                                                foreach (var exDoc in resource.DocumentList)
                                                {
                                                    if (exDoc.DocumentName == doc.DocumentName)
                                                    {
                                                        flag = true;
                                                        break;
                                                    }
                                                }

                                                if (!flag)
                                                {
                                                    resource.DocumentList.Add(doc);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ResourceModel resource = new ResourceModel
                                            {
                                                ResourceName = atrGrp["Label"].ToString(),
                                                DocumentList = documentList
                                            };

                                            if (!dallatiaProduct.Resources.Any(x => x.ResourceName == resource.ResourceName))
                                            {
                                                dallatiaProduct.Resources.Add(resource);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (dictVal["name"].Equals("SerialFlag", StringComparison.OrdinalIgnoreCase))
                            {
                                // TryParse accepts only true or false, ignoring letter case and
                                // surrounding whitespace. Any other text, such as 1 or yes, and a
                                // null value all set the flag to false.
                                if (bool.TryParse(dictVal["value"], out bool result1))
                                {
                                    dallatiaProduct.SerialFlag = result1;
                                }
                                else
                                {
                                    dallatiaProduct.SerialFlag = false;
                                }
                            }
                            else if (dictVal["name"].Equals("SerialAuthFlag", StringComparison.OrdinalIgnoreCase))
                            {
                                // This uses the same parse rule as SerialFlag. The result is one
                                // of the three inputs to ParentFlag.
                                if (bool.TryParse(dictVal["value"], out bool result1))
                                {
                                    dallatiaProduct.SerialAuthFlag = result1;
                                }
                                else
                                {
                                    dallatiaProduct.SerialAuthFlag = false;
                                }
                            }
                            else if (dictVal["name"].Equals("RepEmail", StringComparison.OrdinalIgnoreCase))
                            {
                                dallatiaProduct.RepEmail = dictVal["value"];
                            }
                            else if (dictVal["name"].Equals("RptFlag", StringComparison.OrdinalIgnoreCase))
                            {
                                // Same parse rule; this flag also feeds ParentFlag.
                                if (bool.TryParse(dictVal["value"], out bool result1))
                                {
                                    dallatiaProduct.RptFlag = result1;
                                }
                                else
                                {
                                    dallatiaProduct.RptFlag = false;
                                }
                            }
                            else if (dictVal["name"].Equals("RegForm", StringComparison.OrdinalIgnoreCase))
                            {
                                // A non-empty form id is trimmed. An empty or null value falls
                                // back to the fixed default id below.
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    dallatiaProduct.RegFormId = dictVal["value"].Trim();
                                }
                                else
                                {
                                    dallatiaProduct.RegFormId = "4975"; //defualt form
                                }
                            }
                            else if (dictVal["name"].Equals("RegFlag", StringComparison.OrdinalIgnoreCase))
                            {
                                // Same parse rule; RegFlag is the third input to ParentFlag.
                                if (bool.TryParse(dictVal["value"], out bool result1))
                                {
                                    dallatiaProduct.RegFlag = result1;
                                }
                                else
                                {
                                    dallatiaProduct.RegFlag = false;
                                }
                            }
                            else if (dictVal["name"].Trim() == "Catalog_number" && !string.IsNullOrEmpty(dictVal["value"]))
                            {
                                // Names compared with == after Trim are case-sensitive, unlike the
                                // OrdinalIgnoreCase checks above. An empty Catalog_number value
                                // skips this branch, matches none of the later names, and is
                                // ignored.
                                dallatiaProduct.catalogNumber = dictVal["value"];
                            }
                            else if (dictVal["name"].Trim() == "Description")
                            {
                                // This replaces the overview unconditionally, even with an empty
                                // value or after Mktg_Desc has set one.
                                dallatiaProduct.Overview = dictVal["value"];
                            }
                            else if (dictVal["name"].Trim() == "Primary_Image")
                            {
                                // The value is stored as given, without the appID suffix that the
                                // Images branch adds. Whichever of the two pairs comes later
                                // decides the primary image.
                                dallatiaProduct.productImage = dictVal["value"];
                            }
                            else if (dictVal["name"].Trim() == "NTLTFlag")
                            {
                                //added the flag to figure it out whether the NTLT field exists and it impacts the button which needs to be rendered at the
                                //product details page
                                if (CommonHelperUtility.IsUrlValid(dictVal["value"]))
                                {
                                    // The flag and the URL are always set together, so NTLTFlag is
                                    // true exactly when NTLTUrl holds a value that IsUrlValid
                                    // accepted.
                                    dallatiaProduct.NTLTFlag = true;
                                    dallatiaProduct.NTLTUrl = dictVal["value"];
                                }
                                else
                                {
                                    dallatiaProduct.NTLTFlag = false;
                                    dallatiaProduct.NTLTUrl = string.Empty;
                                }
                            }
                            else if (dictVal["name"].Equals("UrlUsage", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    // UrlUsage, OpenType, ButtonName and UrlLink all follow one
                                    // rule: trimmed when non-empty, otherwise set to the empty
                                    // string, so none of them is null once its pair has been seen.
                                    dallatiaProduct.UrlUsage = dictVal["value"].Trim();
                                }
                                else
                                {
                                    dallatiaProduct.UrlUsage = string.Empty;
                                }
                            }
                            else if (dictVal["name"].Equals("OpenType", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    dallatiaProduct.OpenType = dictVal["value"].Trim();
                                }
                                else
                                {
                                    dallatiaProduct.OpenType = string.Empty;
                                }
                            }
                            else if (dictVal["name"].Equals("ButtonName", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    dallatiaProduct.ButtonName = dictVal["value"].Trim();
                                }
                                else
                                {
                                    dallatiaProduct.ButtonName = string.Empty;
                                }
                            }
                            else if (dictVal["name"].Equals("UrlLink", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    dallatiaProduct.UrlLink = dictVal["value"].Trim();
                                }
                                else
                                {
                                    dallatiaProduct.UrlLink = string.Empty;
                                }
                            }
                            else if (dictVal["name"].Equals("Country", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    // Entries are split on commas without trimming, so "US, CA"
                                    // gives "US" and " CA", and only the first matches the
                                    // placemark check exactly. An empty value means GLOBAL.
                                    dallatiaProduct.CountryList = dictVal["value"].Split(',');
                                }
                                else
                                {
                                    dallatiaProduct.CountryList = new string[] { "GLOBAL" };
                                }

                                // IsRegional is set only when App.AppPlaceMark is available;
                                // otherwise it keeps its current value. The product is regional
                                // when its list contains neither GLOBAL nor the placemark's
                                // country code, and both matches are exact and case-sensitive.
                                if (App.AppPlaceMark != null)
                                {
                                    if (dallatiaProduct.CountryList.Contains("GLOBAL") || dallatiaProduct.CountryList.Contains(App.AppPlaceMark.CountryCode))
                                    {
                                        dallatiaProduct.IsRegional = false;
                                    }
                                    else
                                    {
                                        dallatiaProduct.IsRegional = true;
                                    }
                                }
                            }
                            else if (dictVal["name"].Equals("DocLanguages", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(dictVal["value"]))
                                {
                                    // The raw text is kept as it is, without splitting. An empty
                                    // or null value becomes Global.
                                    dallatiaProduct.DocLanguageList = dictVal["value"];
                                }
                                else
                                {
                                    dallatiaProduct.DocLanguageList = "Global";
                                }
                            }
                        }
                        catch (KeyNotFoundException ex)
                        {
                            // Both catches only log the error, so a failing pair never stops the
                            // document. The KeyNotFoundException catch handles pairs or groups
                            // that lack an expected key.
                            System.Console.WriteLine(ex.Message);
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message);
                        }
                    }

                    // This runs after all pairs, so the order of the flag pairs does not matter.
                    // ParentFlag is true when any of SerialAuthFlag, RegFlag or RptFlag is true,
                    // and SerialFlag plays no part.
                    if (dallatiaProduct.SerialAuthFlag || dallatiaProduct.RegFlag || dallatiaProduct.RptFlag)
                    {
                        dallatiaProduct.ParentFlag = true;
                    }
                    else
                    {
                        dallatiaProduct.ParentFlag = false;
                    }

                    // The product is added even when some pairs failed, so partly filled products
                    // appear in the results.
                    lstSearchResult.Add(dallatiaProduct);
                }
            }
            // An empty document array gives an empty list, which differs from the null returned
            // when searchResults is null.
            return lstSearchResult;
        }
    }
}
