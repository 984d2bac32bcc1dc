/*
 * Supplies the text for the game's button and score labels in Chinese or English, chosen by one
 * stored language value. Each property reads the private type field on every get and returns one
 * of two fixed strings. Nothing is cached, so a change to type shows up on the next read of any
 * label.
 */
using UnityEngine;

class LanguageManager:Singleton<LanguageManager>
{
    /// <summary>
    /// Starts as zn_ch, so the Chinese strings are returned unless this value changes. zn_ch and
    /// zn_hk give identical text, and every other LanguageType value falls through to the English
    /// branch.
    /// </summary>
    private LanguageType type = LanguageType.zn_ch;
    /// <summary>
    /// Button labels like this hold a \r\n, so the text renders on two lines: the action name above
    /// and its effect below. The English form ends with a space after the sign, which matters if
    /// the text is compared or measured.
    /// </summary>
    public string LeftName
    {
        get
        {
            // This same two-value check is repeated in every property, so adding a language means
            // editing each branch separately.
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "向左\r\n速度-";
            }
            else
            {
                return "LEFT\r\nSPEED - ";
            }
        }
    }
    
    public string RightName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "向右\r\n速度+";
            }
            else
            {
                return "RIGHT\r\nSPEED + ";
            }
        }
    }

    
    public string TopName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return"向上\r\n等级+";
            }
            else
            {
                return"TOP\r\nLEVEL + ";
            }
        }
    }
    
    public string BottomName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "向下\r\n等级-";
            }
            else
            {
                return "BOTTOM\r\nLEVEL - ";
            }
        }
    }
    
    public string RotateName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "旋转\r\n选择";
            }
            else
            {
                return "ROTATE\r\nDIRECTION";
            }
        }
    }
    
    /// <summary>
    /// Unlike the directional labels above, this one and SoundName are single words with no line
    /// break.
    /// </summary>
    public string ResetName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "重置";
            }
            else
            {
                return "RESET";
            }
        }
    }
    
    public string SoundName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "声音";
            }
            else
            {
                return "SOUND";
            }
        }
    }
    
    /// <summary>
    /// A two-line label again: pause and start share one button, with the two words split by \r\n.
    /// </summary>
    public string StartName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "暂停\r\n开始";
            }
            else
            {
                return "PAUSE\r\nSTART";
            }
        }
    }
    
    /// <summary>
    /// The remaining labels are all single-line words with no trailing space.
    /// </summary>
    public string ScoreName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "积分";
            }
            else
            {
                return "SCORE";
            }
        }
    }
    
    public string HiScoreName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "最高积分";
            }
            else
            {
                return "HI-SCORE";
            }
        }
    }
    
    public string LevelName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "等级";
            }
            else
            {
                return "LEVEL";
            }
        }
    }
    
    public string SpeedName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "速度";
            }
            else
            {
                return "SPEED";
            }
        }
    }
    
    public string GameOverName
    {
        get
        {
            if (type == LanguageType.zn_ch || type == LanguageType.zn_hk)
            {
                return "游戏结束";
            }
            else
            {
                return "GAMEOVER";
            }
        }
    }

}
