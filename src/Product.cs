/*
 * Holds one store item's fields as read from the product JSON, keeping prices that are multiples
 * of 10 and dividing others by 100.
 */
using System;
using UnityEngine;
public class Product
{ 
	public Product(string pCategory, string pName, string pDescription, int pIndex, int pPrice)
	{
		Category = pCategory;
		Name = pName;
		Descrption = pDescription;
		Index = pIndex;
		Price = pPrice;
		if (pPrice%10 != 0)
		{
			// Price is a float here, so the division keeps the fraction: 4999 becomes 49.99.
			Price = Price / 100;
		}
	}
	
	public string Category { get; private set; }
	public string Name { get; private set; }
	public string Descrption { get; private set; }
	public int Index { get; private set; }
	public float Price { get; private set; }
}
