using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name table of the objects of a layout, as the layout controllers use it.
///
/// GetAllGameObject(root) makes a new table (so a table a caller kept is never changed by a later
/// layout) holding every object under root, at any depth and active or not, keyed by its name;
/// root itself is not in it. When two objects share a name, the first one met (parents before
/// children, children in order) is kept.
///
/// HideDictionary rule: it hides the entries that were hidden when their object was first
/// collected, i.e. the layout's own starting state from its prefab or scene, and leaves every
/// other entry as it is. The callers show which objects start hidden and which start shown, and
/// no rule on names or depth fits them all:
/// - shown without ever being set active: ButtonBatsu (every close-up), ButtonOK, Panel*, Base,
///   Corner*, *Collider, Ripple, CloseObject, SlideClose, Magnet1, Meat, Zipper1, FishingRod1,
///   RoomName, HintMenu with its buttons, ButtonNext and the comic pages, the whole stage list
///   of StageSelectManager (which names no object);
/// - hidden until set active: OpenObject, SlideOpen, Magnet2, Zipper2/3, Hit, Snow0-4, Dirt*,
///   MoldKey*, HintFirst/HintSecond/Answer, TextArea, the arrows, Item_n/ItemSelect_n;
/// - the same name or the same place goes both ways: Egg starts hidden in DetailKago but shown in
///   DetailRefrigerator; CloseObject/OpenObject and HintMenu/HintFirst are sibling containers;
///   Zipper1 (shown) and Zipper2 (hidden) sit together in the bag.
/// So each object's starting state is its prefab's (as Room2-Room11, which never call
/// HideDictionary, need anyway), and HideDictionary puts a layout whose objects were changed
/// back to hidden where it started hidden, before the caller shows what its stage and flags say.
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
