/*
 * Barrier placement rows, each pairing a barrier type and a basket position type with x and y
 * coordinates, parsed from four string cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class cBarrierPos
{
    public BarrierType BarrierType;
    public BasketPosType BasketPosType;
    public float PosX;
    public float PosY;

    public cBarrierPos(){}
    public cBarrierPos(List<string> args)
    {
        this.BarrierType = (BarrierType)System.Enum.Parse(typeof(BarrierType), args[0]);
        this.BasketPosType = (BasketPosType)System.Enum.Parse(typeof(BasketPosType), args[1]);
        // Invariant culture keeps the decimal separator a dot whatever the device locale, so "1.5"
        // always parses as 1.5.
        PosX = float.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture);
        PosY = float.Parse(args[3], System.Globalization.CultureInfo.InvariantCulture);
    }
}
public class cBarrierPosTable
{
    public List<cBarrierPos> BarrierPos = new List<cBarrierPos>();
}
