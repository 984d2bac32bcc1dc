using System.Collections.Generic;

/// <summary>
/// The rows of the language table.
/// </summary>
public class LanguageTable
{
    public List<LanguageConfig> Data = new List<LanguageConfig>();
}
