/*
 * Formats money as a short label: under 10000 it is shown as is, below one million in whole
 * thousands with " K", and otherwise in whole millions with " M". For example, 12345 gives "12 K"
 * and 2500000 gives "2 M".
 */
using System;

public class moneyCovertor 
{
	public string convertMoney(string in_money)
	{
		// Text that is not a valid integer makes Convert.ToInt32 throw.
		int money = Convert.ToInt32(in_money);
		string convert_result = string.Empty;
		if(money < 10000)
		{
			convert_result = money.ToString() ;
		}
		else
		if(money >= 10000 && money < 1000000)
		{
			convert_result = (money/1000).ToString() + " K";
		}
		else
		{
			convert_result = (money/1000000).ToString() + " M";
		}
		return convert_result;
	}
	
	public string convertMoney(int money)
	{
		string convert_result = string.Empty;
		if(money < 10000)
		{
			convert_result = money.ToString() ;
		}
		else
			if(money >= 10000 && money < 1000000)
		{
			convert_result = (money/1000).ToString() + " K";
		}
		else
		{
			convert_result = (money/1000000).ToString() + " M";
		}
		return convert_result;
	}
}
