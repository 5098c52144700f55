/*
 * Keeps a fever gauge and a fever percentage in static fields that the whole game shares. Increase
 * raises the gauge by one until it reaches a cap, and GetMaxGauge works out that cap from the VIP
 * level on each call. Reset clears the gauge and the percentage together.
 */
using UnityEngine;

public class csFeverData 
{	
	static int m_nGauge = 0;
	static double m_fFeverPercent;
	
    public static double FEVER_PERCENT
    {
        get { return m_fFeverPercent; }
        set { m_fFeverPercent = value; 
        }
    }

    /// <summary>
    /// VIP level 0 gives a cap of 15, and levels 1 to 6 give 10 down to 5, so a VIP 3 player fills
    /// the gauge after 8 Increase calls; any level outside 0 to 6 keeps the default of 15.
    /// </summary>
    public static int GetMaxGauge()
	{
		int maxGauge = 15;
        switch(csMyInvenData.VIP_LV)
        { 
            case 0:
                maxGauge = 15;
                break;
            case 1:
                maxGauge = 10;
                break;
            case 2:
                maxGauge = 9;
                break;
            case 3:
                maxGauge = 8;
                break;
            case 4:
                maxGauge = 7;
                break;
            case 5:
                maxGauge = 6;
                break;
            case 6:
                maxGauge = 5;
                break;
        }
        return maxGauge;
	}
	
	public static void Increase()
	{
		if(m_nGauge < GetMaxGauge())
			++m_nGauge;
	}
	
	public static void Reset()
	{
		m_nGauge = 0;
        m_fFeverPercent = 0;
	}
	
	public static int GetGauge()
	{
		return m_nGauge;
	}
}
