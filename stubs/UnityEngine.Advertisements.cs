// Stand-in for Unity's ad service: it shows no ad, it only says where one would be shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("(ad service stand-in) an ad is shown");
        }
    }
}
