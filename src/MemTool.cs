/*
 * Static helpers that copy raw bytes and convert structs to and from byte arrays through the
 * interop marshaler. The memcpy overloads that take a pointer copy element by element, and they
 * log and return false when an exception stops the copy. The array-to-array overload hands the
 * work to Array.Copy and lets its exceptions propagate. The struct helpers work on the marshaled
 * layout, so their sizes follow the struct's layout and marshaling attributes rather than its
 * managed form.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Runtime.InteropServices;

public class MemTool {

    /// <summary>
    /// Copies len bytes from the array to the pointer; if src is shorter than len the indexing
    /// throws, the bytes before it are already written, and false is returned.
    /// </summary>
    unsafe public static bool memcpy(byte* dst, byte[] src, uint len)
    {
        try
        {
            for (int i = 0; i < len; i++)
            {
                dst[i] = src[i];
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Mirror of the first overload: a dst shorter than len stops the copy at its end and gives
    /// false.
    /// </summary>
    unsafe public static bool memcpy(byte[] dst, byte* src, uint len)
    {
        try
        {
            for (int i = 0; i < len; i++)
            {
                dst[i] = src[i];
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            return false;
        }

        return true;
    }
    unsafe public static bool memcpy(byte* dst, byte* src, uint len)
    {
        try
        {
            for (int i = 0; i < len; i++)
            {
                dst[i] = src[i];
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Copies from index 0 of both arrays; unlike the overloads above, a too-short array throws out
    /// of this method instead of returning false.
    /// </summary>
    public static bool memcpy(byte[] dst, byte[] src, uint len)
    {
        Array.Copy(src, 0, dst, 0, (int)len);
        return true;
    }

    /// <summary>
    /// Stores each char's UTF-16 code unit; a short src or dst stops the copy with false, and the
    /// entries written before that stay.
    /// </summary>
    public static bool CharToUshort(char[] src, ushort[] dst, uint len)
    {
        try
        {
            for (int i = 0; i < len; i++)
            {
                dst[i] = (ushort)src[i];
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            return false;
        }

        return true;
    }

    /// <summary>
    /// byte 转 结构体
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static object BytesToStuct(ref byte[] bytes, Type type)
    {
        //得到结构体的大小
        int size = Marshal.SizeOf(type);
        //byte 数组长度小于结构体的大小
        if (size > bytes.Length)
        {
            //返回空
            return null;
        }
        //分配结构体大小的内存空间 
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        //将byte数组拷到分配好的内存空间
        Marshal.Copy(bytes, 0, structPtr, size);
        //将内存空间转换为目标结构体
        object obj = Marshal.PtrToStructure(structPtr, type);
        //释放内存空间
        Marshal.FreeHGlobal(structPtr);
        //返回结构体
        return obj;
    }

    /// <summary>
    /// 结构体转 byte
    /// </summary>
    /// <param name="structObj"></param>
    /// <returns></returns>
    public static byte[] StructToBytes(System.Object structObj)
    {
        //得到结构体的大小
        int size = Marshal.SizeOf(structObj);
        //创建byte数组
        byte[] bytes = new byte[size];
        //分配结构体大小的内存空间
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        //将结构体拷到分配好的内存空间
        Marshal.StructureToPtr(structObj, structPtr, false);
        //从内存空间拷到byte数组
        Marshal.Copy(structPtr, bytes, 0, size);
        //释放内存空间
        Marshal.FreeHGlobal(structPtr);
        //返回byte数组
        return bytes;
    }


    /// <summary>
    /// 获取 结构体对象 容量大小
    /// 包括 成员变量的 完整大小，含有 字符串时 字节大小为英文单个字符的两倍，其他类同
    /// </summary>
    /// <param name="structObj"></param>
    /// <returns></returns>
    public static uint StructSizeof(System.Object structObj)
    {
        // This is the marshaled size, which can differ from the managed size, for example for
        // string or bool fields.
        return (uint)Marshal.SizeOf(structObj);
    }

}
