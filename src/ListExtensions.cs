using System;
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
         using RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
  
         int n = list.Count;  
         
         while (n > 1) 
         {  
  
             byte[] box = new byte[4];
  
             // Rejects draws at or above the largest multiple of n that fits in a uint, so % n is
             // unbiased.
             do provider.GetBytes(box); 
             while (!(BitConverter.ToUInt32(box, 0) < n * (uint.MaxValue / n)));
             
             int k = (int)(BitConverter.ToUInt32(box, 0) % n);  
             n--;  
             T value = list[k];  
             list[k] = list[n];  
             list[n] = value;  
         }
     }
}
