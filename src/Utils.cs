/*
 * Static helpers used across the game: list shuffles, random fractions, facing and nearest-object
 * tests, arithmetic floored at 0, recursive child search, angle conversion, child cleanup and a
 * day-and-hour time label.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Utils
{
    public Utils()
    {
    }

    public static void sortList(List<Transform> list)
    {
        // Swaps each position with a random position anywhere in the list, reordering it in place.
        for (int i = 0; i < list.Count; i++)
        {
            int randomNum = Random.Range(0, list.Count);
            Transform t = list[randomNum];
            list[randomNum] = list[i];
            list[i] = t;
        }
    }

    /// <summary>
    /// 获取-1～1的随机数
    /// </summary>
    /// <returns></returns>
    public static float getRealRandom()
    {
        // Random.Range with int arguments excludes the upper bound, so results run from -1.00 to
        // 0.99 in steps of 0.01.
        return Random.Range(-100, 100) / 100f;
    }

    public static float getRandom()
    {
        // Likewise gives 0.00 to 0.99.
        return Random.Range(0, 100) / 100f;
    }

    public static bool IsFront(Transform curr, Transform front)
    {
        //判断目标点 是否在当前朝向的面前
        //转换朝向为世界空间后用当前朝向向量 与 当前点指向目标点的向量相乘
        float vector = Vector3.Dot(curr.TransformDirection(Vector3.forward), (front.position - curr.position));

        // The offset is not normalized, so the test depends on distance: a target 1 unit straight
        // ahead gives 1 and passes, while one 0.4 units ahead gives 0.4 and fails.
        return vector > 0.5;
    }

    public static void SaveObjectToLocal(Object data)
    {
    }

    /// <summary>
    /// 当前值加上需要修改的值,如果加完小于0,则当前值保持为0
    /// </summary>
    /// <param name="main"></param>
    /// <param name="val"></param>
    /// <returns></returns>
    public static float ChangeVal(float main,float val)
    {
        main += val;
        if(main < 0)
        {
            main = 0;
        }
        return main;
    }

    public static double ChangeVal(double main, double val)
    {
        main += val;
        if(main < 0)
        {
            main = 0;
        }
        return main;
    }
    public static int ChangeVal(int main, int val)
    {
        main += val;
        if(main < 0)
        {
            main = 0;
        }
        return main;
    }

    public static Transform GetPart(Transform t, string searchName)
    {
        foreach (Transform child in t)
        {
            // Only child names are lowercased, so searchName must be lowercase to match; the
            // search is depth-first and returns the first match in child order, or null.
            string cName = child.name.ToLower();
            if (cName.IndexOf(searchName) != -1)
            {
                return child;
            }
            Transform f = GetPart(child, searchName);
            if (f != null)
            {
                return f;
            }

        }
        return null;
    }

    /// <summary>
    /// 寻找列表中最近的有效实体
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="es"></param>
    /// <returns></returns>
    public static Entity FindNearEntity(Vector3 pos,IList es)
    {
        float min = 100000000;
        Entity curr = null;
        // Inactive entities are skipped, ties keep the earlier item, and an empty or all-inactive
        // list returns null; an entity 100000000 or more away is never chosen.
        foreach(Entity item in es)
        {
            if(item.gameObject.activeSelf)
            {
                float val = Vector3.Distance(item.transform.position, pos);
                if (val < min)
                {
                    min = val;
                    curr = item;
                }
            }
        }
        return curr;
    }

    public static Transform FindNearestTransform(Vector3 pos, Transform tr, string name = null)
    {
        float min = 100000000;
        Transform curr = null;
        // Only direct children are checked, optionally filtered by name prefix; returns null if
        // none qualify.
        for(int i = 0; i < tr.childCount; i++)
        {
            Transform child = tr.GetChild(i);
            if (name != null)
            {
                if (!child.name.StartsWith(name))
                {
                    continue;
                }
            }
            float val = Vector3.Distance(child.transform.position, pos);
            if (val < min)
            {
                min = val;
                curr = child;
            }
        }
        return curr;
    }

    /// <summary>
    /// 返回向量与x轴的夹角(角度)
    /// </summary>
    /// <param name="vec2"></param>
    /// <returns></returns>
    public static float GetAngle(Vector2 vec2)
    {
        // Atan2 yields -180 to 180 degrees; e.g. (0, 1) gives 90 and (-1, 0) gives 180.
        return Mathf.Atan2(vec2.y, vec2.x) * Mathf.Rad2Deg;
    }

    public static int[] SortRandom(int min, int max)
    {
        // Fills min..max inclusive, then swaps each slot with a random one; e.g. SortRandom(3, 5)
        // returns 3, 4 and 5 in some order.
        int count = max - min + 1;
        int[] list = new int[count];
        for(int i = 0; i < count; i++)
        {
            list[i] = i + min;
        }

        //进行随机排序
        for(int i = 0; i < count; i++)
        {
            int tmp = list[i];
            int index = Random.Range(0, count);
            list[i] = list[index];
            list[index] = tmp;
        }
        return list;
    }

    public static void RemoveAllChilds(Transform parent) {
        // Goes backwards and detaches each child first, so childCount drops at once even though
        // Destroy takes effect only at the end of the frame.
        for (int i = parent.childCount - 1; i >= 0; i--) {
            Transform trans = parent.GetChild(i);
            trans.parent = null;
            GameObject.Destroy(trans.gameObject);
        }
    }

    public static string GetTimeString(float time) {
        // The float is truncated before dividing, with 12 units per day: 27.5 becomes 27, giving
        // 2天3时辰.
        int day = (int)time / 12;
        int hour = (int)time % 12;
        return day + "天" + hour + "时辰";
    }
}
