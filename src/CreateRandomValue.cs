/*
 * Rolls a fair die with rollRange faces, returning 1 to rollRange from cryptographic random bytes.
 */
using UnityEngine;
using System.Security.Cryptography;

public class CreateRandomValue {
    static RNGCryptoServiceProvider cryptoRnd = new RNGCryptoServiceProvider();
	
    public static int m_roll(byte rollRange) 
	{
        byte[] roll = new byte[1];

        do{ cryptoRnd.GetBytes(roll); }
		while(!IsFairRoll(roll[0], rollRange));
						
		return (roll[0] % rollRange) + 1;
    }

	
	//---- ensures equal distribution of values -----
    static bool IsFairRoll(byte roll, byte numSides) 
	{
        int fullSetsOfValues = byte.MaxValue / numSides;
        // For 10 sides, 255/10 = 25, so only bytes 0 to 249 are kept and each face gets 25 of
        // them.
        return roll < numSides * fullSetsOfValues;
    }
}
