/*
 * Ads table rows, each parsed from string cells in order: an AdsType name, explanation text and a
 * long value. An unknown name or non-numeric value throws.
 */
using System.Collections.Generic;

public class cAds
{
    public AdsManager.AdsType AdsType;
    public string Explain;
    public long Value;

    public cAds(){}
    public cAds(List<string> args)
    {
        AdsType = (AdsManager.AdsType)System.Enum.Parse(typeof(AdsManager.AdsType), args[0]);
        Explain = (args[1]);
        Value = long.Parse(args[2]);
    }
}
public class cAdsTable
{
    public List<cAds> Ads = new List<cAds>();
}
