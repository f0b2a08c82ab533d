/*
 * Loads a JSON text resource that lists store layouts and categories into one static object, then
 * answers lookups from it. LoadCategories must run before FirstCategory or either lookup, because
 * they all read the shared static field it sets.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;
using I2.Loc;

public class CKStoreCategories : MonoBehaviour
{
    static CKStoreCategoriesInfo categoriesInfo;

    public static void LoadCategories(string filename)
    {
        var file = Resources.Load(filename) as TextAsset;
        // Resources.Load returns null for a missing resource, so file.text then throws; Newtonsoft
        // fills the fields by matching JSON names.
        categoriesInfo = JsonConvert.DeserializeObject(file.text, typeof(CKStoreCategoriesInfo)) as CKStoreCategoriesInfo;
        Debug.Log(categoriesInfo.categories.Count);
    }
         
    public static CKStoreCategoryData FirstCategory
    {
        get
        {
            // Throws if the categories list is empty.
            return categoriesInfo.categories[0];
        }
    }

    public static CKStoreCategoryData GetCategoryNamed(string name)
    {
        // The first exact, case-sensitive name match wins; with no match, the error is logged and
        // null is returned.
        var result = categoriesInfo.categories.Find(c => c.name == name);
        if (result == null)
            Debug.LogError("Missing store category " + name);
        return result;
    }

    public static CKStoreCategoryLayout GetLayoutNamed(string name)
    {
        var result = categoriesInfo.layouts.Find(c => c.name == name);
        if (result == null)
            Debug.LogError("Missing store layout " + name);
        return result;
    }
}

public class CKStoreCategoryLayout
{
    public string name;
    public Vector2 cellSize;
    public Vector2 spacing;
    public int rows;
    public bool centerVertically;
    public bool centerHorizontally;
}

public class CKStoreCategoryData
{
    public string name;
    public bool subcategories;
    public string layout;
    public bool locked;
    public string requires;
    public string[] children;
}

public class CKStoreCategoriesInfo
{
    public List<CKStoreCategoryLayout> layouts;
    public List<CKStoreCategoryData> categories;
}
