using System;
using UnityEngine;

/// <summary>
/// The game's tables, read from Resources on first use.
/// </summary>
class DataManager : Singleton<DataManager>
{
    private LanguageTable languageTable;

    /// <summary>
    /// The table file (Language.LanguageTag) holds a row a line: id, simplified, traditional and
    /// English text, tab separated; lines starting with # are skipped.
    /// </summary>
    public LanguageTable GetLanguageTable()
    {
        if (languageTable == null)
        {
            languageTable = new LanguageTable();
            foreach (string line in Resources.Load<TextAsset>(Language.LanguageTag).text.Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split('\t');
                if (parts.Length < 4 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                LanguageConfig config = new LanguageConfig();
                config.Id = Convert.ToInt32(parts[0]);
                config.Zhcn_language = parts[1];
                config.Zhhk_language = parts[2];
                config.En_language = parts[3];
                languageTable.Data.Add(config);
            }
        }
        return languageTable;
    }

    /// <summary>
    /// Null for an unknown id.
    /// </summary>
    public LanguageConfig GetLanguageConfig(int id)
    {
        return GetLanguageTable().Data.Find(config => config.Id == id);
    }
}
