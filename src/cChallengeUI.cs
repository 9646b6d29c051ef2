/*
 * Challenge menu rows parsed from eight cells: challenge type, type text, icon sprite name, then a
 * second challenge type with a number and text for the condition, clear text and an open flag.
 */
using System.Collections.Generic;

public class cChallengeUI
{
    public ChallengeGameType ChallengeGameType;
    public string typeText;
    public string iconSpriteName;
    public ChallengeGameType ConditionChallengeGameType;
    public int ConditionNum;
    public string ConditionText;
    public string ClearConditionText;
    public bool Open;

    public cChallengeUI(){}
    public cChallengeUI(List<string> args)
    {
        this.ChallengeGameType = (ChallengeGameType)System.Enum.Parse(typeof(ChallengeGameType), args[0]);
        typeText = (args[1]);
        iconSpriteName = (args[2]);
        this.ConditionChallengeGameType = (ChallengeGameType)System.Enum.Parse(typeof(ChallengeGameType), args[3]);
        ConditionNum = int.Parse(args[4]);
        ConditionText = (args[5]);
        ClearConditionText = (args[6]);
        // bool.Parse accepts True or False in any letter case and throws on anything else, such as
        // 1 or yes.
        Open = bool.Parse(args[7]);
    }
}
public class cChallengeUITable
{
    public List<cChallengeUI> ChallengeUI = new List<cChallengeUI>();
}
