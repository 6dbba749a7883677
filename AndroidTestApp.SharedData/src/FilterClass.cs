/*
 * Holds one set of product filter choices: a weight range plus lists of selected int values per
 * attribute, with GlobalVariable.GlobalFilter keeping one shared instance.
 */
namespace AndroidTestApp.SharedData
{
    using System.Collections.Generic;

    /// <summary>
    /// Product filter selection.
    /// </summary>
    public class FilterClass
    {
        /// <summary>
        /// Both weights default to 0 until assigned.
        /// </summary>
        public float MinWeight;
        public float MaxWeight;
        /// <summary>
        /// Each list starts empty rather than null, so callers can add or enumerate without a null
        /// check.
        /// </summary>
        public List<int> listMetalColor = new List<int>();
        public List<int> listKT = new List<int>();
        public List<int> listBrand = new List<int>();
        public List<int> listCategory = new List<int>();
        public List<int> listSubCat = new List<int>();
        public List<int> listCollection = new List<int>();
        public List<int> listSubColl = new List<int>();
        public List<int> listTone = new List<int>();
        public List<int> listSettingType = new List<int>();
        public List<int> listShape = new List<int>();

        public FilterClass()
        {
        }
    }
}
