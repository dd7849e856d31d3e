/*
 * Loads a Resources text asset, splits it on CRLF, drops the first line as a header and skips
 * blank lines. It returns the remaining lines as an array.
 */
using UnityEngine;
using System.Collections.Generic;


public  class CsvFileUtil
{


    public static string[] getDataFromCsv(string fileName)
    {
        TextAsset binAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Only "\r\n" separates lines here. A file with LF-only endings yields one line, which the
        // loop below then skips as the header, so the result is empty.
        string[] lineArray = binAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        List<string> list = new List<string>();
        for (int i = 1; i < lineArray.Length; ++i)
        {
            if (lineArray[i].Trim().Length > 0)
            {
                list.Add(lineArray[i]);
            }
        }
        return dataAdapterListToArray(list);
    }

    public static string[] dataAdapterListToArray(List<string> list)
    {
        string[] arrays = new string[list.Count];
        
        for (int i = 0; i < list.Count; ++i)
        {
            arrays[i] = list[i];
        }
        
        return arrays;
    }
}
