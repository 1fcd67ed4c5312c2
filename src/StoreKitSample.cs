/*
 * Plain data holders for a product, an authorization result and a purchase status; none of them
 * has behavior.
 */
using UnityEngine;

public class Product
{ 
    public string BaseKey;	//真实的可以库里用的产品ID
    public string OrderId;
    public string productID;//我修改的产品包括前缀的产品ID
}

public class AuthNumber
{ 
    public bool status;
    public string authNumber;
}

public class BuySuccess
{
    public string status;
}
