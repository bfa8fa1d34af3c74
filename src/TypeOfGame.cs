/*
 * Reads Resources/TypeGame.txt under the data path and returns Test, Full or Lite for the text
 * "0", "1" or "2". The text must match exactly, so anything else, including surrounding
 * whitespace, returns Test.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class TypeOfGame : MonoBehaviour
{
    public enum Type { Test, Full, Lite }
    public static Type TypeGame;

    public static Type GetType()
    {
        string tmp = File.ReadAllText(Application.dataPath +"/Resources/TypeGame.txt");
        switch (tmp)
        {
            case "0":return Type.Test;
            case "1": return Type.Full;
            case "2": return Type.Lite;
            default : return Type.Test ;
        }
    }
     static Dictionary<string,int> dw;


    
  
}
