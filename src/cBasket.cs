/*
 * Maps each basket type to net, back and front sprite names; Basket.SetType takes the first
 * matching row and loads each name under Image/Basket.
 */
using System.Collections.Generic;

public class cBasket
{
    public BasketType BasketType;
    public string BasketNetImgName;
    public string BasketBackImgName;
    public string BasketFrontImgName;

    public cBasket(){}
    public cBasket(List<string> args)
    {
        this.BasketType = (BasketType)System.Enum.Parse(typeof(BasketType), args[0]);
         // The column order is net, back, front, which differs from the field order.
         BasketNetImgName = (args[1]);
         BasketBackImgName = (args[2]);
         BasketFrontImgName = (args[3]);
    }
}
public class cBasketTable
{
    public List<cBasket> Basket = new List<cBasket>();
}
