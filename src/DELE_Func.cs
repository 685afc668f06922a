/*
 * Static methods that do nothing or return the default value of their return type, usable as no-op
 * targets for delegates of those signatures.
 */
using UnityEngine;

public class DELE_Func {




    public static void Dele_Func_Void()//1
    {

    }

    public static bool Dele_Func_Bool()//2
    {
        return false;
    }


    public static int Dele_Func_Int()//3
    {
        return 0;
    }


    public static float Dele_Func_Float()//4
    {
        return 0;
    }

    public static void Dele_Func_Void_Int(int number)//5
    {

    }

    public static void Dele_Func_Void_Bool(bool value)//6
    {

    }

    public static void Dele_Func_Void_Long(long id)//7
    {

    }

}
