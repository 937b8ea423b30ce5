using System.Collections.Generic;
using CalsaLio.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

using System.Security.Cryptography;

public static class ListExtensions {
     /// <summary>
     /// Fisher–Yates shuffle using a cryptographic random source.
     /// </summary>
     public static void Shuffle<T>(this IList<T> list)  
     {  
         RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
  
         int n = list.Count;  
         
         while (n > 1) 
         {  
  
             byte[] box = new byte[1];
  
             // Rejects bytes at or above the largest multiple of n that fits in a byte, so % n is
             // unbiased. For n=10 that is 250, so 250–255 are redrawn. Lists longer than 255 make
             // the limit 0 and loop forever.
             do provider.GetBytes(box); 
             while (!(box[0] < n * (byte.MaxValue / n)));
             
             int k = (box[0] % n);  
             n--;  
             T value = list[k];  
             list[k] = list[n];  
             list[n] = value;  
         }
     }
}
