using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name table of the objects of a layout. GetAllGameObject(root) makes a new table of every object
/// under root (any depth, active or not; root left out), keyed by name (the first one met wins).
/// HideDictionary hides the entries that were hidden when their object was first collected (the
/// layout's starting state from its prefab or scene) and leaves the others as they are.
/// </summary>
public static class ObjectController
{
    public static Dictionary<string, GameObject> ObjectGO = new Dictionary<string, GameObject>();

    // Objects that were inactive when first collected.
    static HashSet<GameObject> startHidden = new HashSet<GameObject>();
    static HashSet<GameObject> seen = new HashSet<GameObject>();

    public static void GetAllGameObject(GameObject root)
    {
        // Forget destroyed objects of earlier layouts.
        seen.RemoveWhere(go => go == null);
        startHidden.RemoveWhere(go => go == null);
        ObjectGO = new Dictionary<string, GameObject>();
        Collect(root.transform);
    }

    static void Collect(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject go = parent.GetChild(i).gameObject;
            if (!ObjectGO.ContainsKey(go.name))
            {
                ObjectGO.Add(go.name, go);
            }
            if (seen.Add(go) && !go.activeSelf)
            {
                startHidden.Add(go);
            }
            Collect(go.transform);
        }
    }

    public static void HideDictionary()
    {
        foreach (GameObject go in ObjectGO.Values)
        {
            if (go != null && startHidden.Contains(go))
            {
                go.SetActive(false);
            }
        }
    }
}
