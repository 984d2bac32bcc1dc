/// <summary>
/// Caption languages: simplified Chinese, traditional Chinese, English.
/// </summary>
public enum LanguageType
{
    zn_ch,
    zn_hk,
    en,
}
