/// <summary>
/// One row of the language table: a text by id in each language.
/// </summary>
public class LanguageConfig
{
    public int Id;
    public string Zhcn_language;
    public string Zhhk_language;
    public string En_language;
}
