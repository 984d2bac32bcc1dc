/*
 * Singleton front for a game session. Start builds a Compute from one or two targets, and
 * Calculate and Update forward to it but do nothing until Start has run. ShowResult holds the
 * value Compute calls to report each step and the outcome. The sound methods play through
 * AudioTools.
 */
using System.Collections.Generic;
using UnityEngine;

internal class ComputeManager : Singleton<ComputeManager>
{
    private Compute _cpe;

    private ShowTarget _showTargets;
    public ShowTarget ShowTargets
    {
        get
        {
            return _showTargets;
        }
        set
        {
            _showTargets = value;
        }
    }

    private ShowValue _showResult;
    public ShowValue ShowResult
    {
        get
        {
            return _showResult;
        }
        set
        {
            _showResult = value;
        }
    }



    private int backGroundSoundId;

    public void Start(int target1, int target2)
    {
        var targets = new List<int>();
        targets.Add(target1);
        // A zero second target is left out, so that session tracks a single value.
        if(target2 != 0)
        {
            targets.Add(target2);
        }
        var signs = new List<string>();
        signs.Add("100");
        signs.Add("120");
        // Each call replaces the previous Compute, discarding its queue and values.
        _cpe = new Compute(targets);
    }

    public void Calculate(List<string> signs)
    {
        if (_cpe == null) return;
        _cpe.Calculate(signs);
    }


    public void Update()
    {
        if (_cpe != null)
        {
            _cpe.Update();
        }
    }

    public void ClickSound()
    {
        // Each sound method returns early when GameData.Instance.sound is off; StopAllSound does
        // not check it.
        if (!GameData.Instance.sound) return;
        AudioTools.PlaySound("btn_soundpkg",1,1);
    }

    public void MoveSound()
    {
        if (!GameData.Instance.sound) return;
        AudioTools.PlaySound("move_soundpkg");
    }

    public void NotMoveSound()
    {
        if (!GameData.Instance.sound) return;
        AudioTools.PlaySound("notmove_soundpkg");
    }

    public void BackGroundSound()
    {
        if (!GameData.Instance.sound) return;
        AudioTools.PlayMusic("bg_soundpkg", 1, true);
    }

    public void GameStartSound()
    {
        if (!GameData.Instance.sound) return;
        AudioTools.PlaySound("gamestart_soundpkg");
    }

    public void GameWinSound()
    {
        if (!GameData.Instance.sound) return;
        AudioTools.PlaySound("gamewin_soundpkg");
    }

    public void StopAllSound()
    {
        AudioTools.StopMusic();
    }

    public void Advertising()
    {
        // Forwards an ad request to SDKManager.
        SDKManager.GetInstance().RequestAds();
    }
}
