/*
 * Loads a key=value text resource named after the device language (Chinese, Japanese or English)
 * and serves lookups through one lazily created instance. The language is fixed when the class is
 * first used, and the resource is parsed once, on the first GetInstance call.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    //根据系统名字判断语言
    //语言名称
    private const string chinese = "Chinese";
    private const string english = "English";
    private const string japanese = "Japanese"; 
    public static string language = GetLanguage();
    //词典数据-》key：值  value:显示的值
    Dictionary<string, string> dic = new Dictionary<string, string>();
  
    //构造函数
    public LocalizationManager()
    {
        //加载资源
        TextAsset text = Resources.Load<TextAsset>(language);
        //拿到资源的内容
        string content = text.text;
        //解析资源的内容 //ok=a
        //split-》根据指定符号分割成 数组
        string[] textContent = content.Split('\n');
        // Each line is split at '=' into a key and a value. Lines without '=' are skipped, text
        // after a second '=' is dropped, and a repeated key makes Add throw.
        foreach (string t in textContent)
        {
            //ok=a
            string[] parm = t.Split('=');
            if (parm.Length < 2)
            {
                continue;
            }
            dic.Add(parm[0], parm[1]);

        }

    }
    /// <summary>
    /// 返回语言管理者的单例
    /// </summary>
    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }
    public static string GetLanguage()
    {
        // Traditional Chinese and every other language fall through to English.
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            return chinese;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return chinese;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            return japanese;
        }
        else
        {
            return english;
        }
    }
    /// <summary>
    /// 根据key返回指定的值
    /// </summary>
    public string GetValue(string key)
    {//遍历dic里面是否有key
        // An unknown key returns null.
        if (!dic.ContainsKey(key))
        {
            return null;
        }
        else
        {
            string myValue = null;
            dic.TryGetValue(key, out myValue);
            return myValue;
        }
    }

}
