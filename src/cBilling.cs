/*
 * Billing table rows parsed from four string cells in order: billing type, name, explanation and
 * an integer value.
 */
using System.Collections.Generic;

public class cBilling
{
    public BillingType BillingType;
    public string Name;
    public string Explain;
    public int Value;

    public cBilling(){}
    public cBilling(List<string> args)
    {
        this.BillingType = (BillingType)System.Enum.Parse(typeof(BillingType), args[0]);
        Name = (args[1]);
        Explain = (args[2]);
        Value = int.Parse(args[3]);
    }
}
public class cBillingTable
{
    public List<cBilling> Billing = new List<cBilling>();
}
