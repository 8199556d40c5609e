/*
 * Angle conversions between radians and degrees; for example, Math.PI radians gives 180 degrees.
 */
using System;

namespace PrinoFen.Helpers;
    
public static class MathHelper
{
    public static double RadianToDegree(this double angle)
    {
        return angle * (180.0 / Math.PI);
    }
    
    public static double DegreeToRadian(this double angle)
    {
        return Math.PI * angle / 180.0;
    }  
}
