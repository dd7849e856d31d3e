/*
 * Static helpers with no shared state: a phone-number pattern check, a password length check, a
 * network reachability check, random sampling of distinct indices, and an ordered comparison of
 * string arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CommonUtil
{

    public static bool IsTelephone(string telNum)
    {
        //电信手机号码正则
        string dx = "^1[3578][01379]\\d{8}$";
        Regex regexDX = new Regex(dx);
        //联通手机号码正则
        string lt = "^1[34578][01256]\\d{8}$";
        Regex regexLT = new Regex(lt);
        //移动手机号码正则
        string yd = "^(134[012345678]\\d{7}|1[34578][012356789]\\d{8})$";
        Regex regexYD = new Regex(yd);
        // The number passes if any one of the three patterns matches the whole string. For
        // example, "13912345678" matches the third pattern: 1, then 3, then 9, then eight digits.
        if (regexDX.IsMatch(telNum) || regexLT.IsMatch(telNum) || regexYD.IsMatch(telNum))
        {
            return true;
        }
        return false;
    }


    public static bool IsPwdRight(string pwd)
    {
        
        // Lengths 6 through 20 inclusive pass. A null pwd throws when Length is read.
        if (pwd.Length < 6 || pwd.Length > 20)
            return false;

        return true;
    }

    public static bool internetEnabled()
    {
        return (Application.internetReachability != NetworkReachability.NotReachable);
    }

    /// <summary>
    /// Returns targetLength distinct values from 0..oriLength-1 in random order. Each picked value
    /// is removed from oriList, so it cannot be drawn again. If targetLength exceeds oriLength, the
    /// list runs empty and indexing it throws.
    /// </summary>
    public static List<int> getRandomList(int oriLength, int targetLength)
    {
        List<int> targetList = new List<int>();
        List<int> oriList = new List<int>();
        for (int i = 0; i < oriLength; ++i)
        {
            oriList.Add(i);
        }

        for (int i = 0; i < targetLength; ++i)
        {
            int index = Random.Range(0, oriList.Count);
            targetList.Add(oriList[index]);
            oriList.RemoveAt(index);
        }

        return targetList;
    }


    /// <summary>
    /// Each array is joined with a trailing comma after every element, and the two strings are
    /// compared. Order matters, and elements that contain commas can collide: {"a,b"} and {"a","b"}
    /// both become "a,b,".
    /// </summary>
    public static bool isTheSame(string[] array1, string[] array2)
    {
        string str1 = string.Empty;
        string str2 = string.Empty;
        foreach (string str in array1)
        {
            str1 += str.ToString() + ',';
        }
        foreach (string str in array2)
        {
            str2 += str.ToString() + ',';
        }
        return (str1 == str2);

    }
}
