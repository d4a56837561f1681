/*
 * Converts between managed values and SWIG native pointers. Outgoing conversions copy into shared
 * native buffers of fixed size (3, 4, 16, 128) and return a pointer into that buffer. A returned
 * pointer therefore holds only until the next call that writes the same buffer. Init must run
 * before these calls, because the buffers are null until then. Incoming conversions copy length
 * elements from native memory into new managed arrays through MarshalWrapper.
 */
using System;
using System.Runtime.InteropServices;
using SSJJ.WizzardEngineLibrary;

namespace SSJJ.WizzardEngineLibraryCommon {

public static class SwigTools {
    public static IntArray iii_128;
    public static FloatArray fff_3;
    public static FloatArray fff_4;
    public static FloatArray fff_16;
    public static UnsignedCharArray iii_array;
    public static IntArray iii;

    public static void Init() 
    {
        iii_128 = new IntArray(128);
        fff_3 = new FloatArray(3);
        fff_4 = new FloatArray(4);
        fff_16 = new FloatArray(16);
    }
    static readonly float[] array_Vector32FloatPtr = new float[3];
    public static SWIGTYPE_p_float Matrix4x42FloatPtr(UnityEngine.Matrix4x4 m)
    {
        // Unity's mRC is row R, column C, so this array lists the matrix column by column.
        float[] array = new float[16] { m.m00, m.m10, m.m20, m.m30, m.m01, m.m11, m.m21, m.m31, m.m02, m.m12, m.m22, m.m32, m.m03, m.m13, m.m23, m.m33 };
        return FloatArray2FloatPtr(array, fff_16);
    }

    public static SWIGTYPE_p_float Quaternion2FloatPtr(UnityEngine.Quaternion q)
    {
        float[] array = new float[4] { q.x, q.y, q.z, q.w};
        return FloatArray2FloatPtr(array, fff_4);
    }

    /// <summary>
    /// Extension method that reuses one static array and the 3-float buffer, so it does not
    /// allocate.
    /// </summary>
    public static SWIGTYPE_p_float Vector32FloatPtr(this BSPLib.Math.Vector3 vec)
    {
        array_Vector32FloatPtr[0] = vec.X;
        array_Vector32FloatPtr[1] = vec.Y;
        array_Vector32FloatPtr[2] = vec.Z;
        return FloatArray2FloatPtr(array_Vector32FloatPtr, fff_3);
    }
    public static BSPLib.Math.Vector3 FloatPtr2Vector3(this SSJJ.WizzardEngineLibrary.SWIGTYPE_p_float value)
    {
        float[] vec = FloatPtr2FloatArray(value, 3);
        return new BSPLib.Math.Vector3(vec[0], vec[1], vec[2]); 
    }

    /// <summary>
    /// Writes into the 128-int buffer, so the input must not exceed 128 elements.
    /// </summary>
    public static SWIGTYPE_p_int IntArray2IntPtr(int[] array) {
        for(int i=0; i<array.Length; i++) {
            iii_128.setitem(i, array[i]);
        }
		return iii_128.cast();
    }

    public static SWIGTYPE_p_float FloatArray2FloatPtr(float[] array, FloatArray fff) {
        for (int i = 0; i < array.Length; i++) {
            fff.setitem(i, array[i]);
        }
        return fff.cast();
    }

    public static SWIGTYPE_p_unsigned_char ByteArray2BytePtr(byte[] array) {
        // Unlike the other conversions, this allocates a native buffer sized to the input on every
        // call and keeps it in iii_array.
        iii_array = new UnsignedCharArray(array.Length);
        for (int i = 0; i < array.Length; i++) {
            iii_array.setitem(i, array[i]);
        }
		return iii_array.cast();
    }

    /// <summary>
    /// The returned array is a copy, so later writes to the native memory do not reach it.
    /// </summary>
    public static int[] IntPtr2IntArray(SWIGTYPE_p_int value, int length) {
        HandleRef holder = SWIGTYPE_p_int.getCPtr(value);
        IntPtr pinned_memory = holder.Handle;
        return MarshalWrapper.PtrToIntArray(pinned_memory, length);
    }

    public static float[] FloatPtr2FloatArray(SWIGTYPE_p_float value, int length) {
        HandleRef holder = SWIGTYPE_p_float.getCPtr(value);
        IntPtr pinned_memory = holder.Handle;
        return MarshalWrapper.PtrToFloatArray(pinned_memory, length);
    }

    public static byte[] BytePtr2ByteArray(SWIGTYPE_p_unsigned_char value, int length) {
        HandleRef holder = SWIGTYPE_p_unsigned_char.getCPtr(value);
        IntPtr pinned_memory = holder.Handle;
        return MarshalWrapper.PtrToByteArray(pinned_memory, length);
    }

    /// <summary>
    /// Each buffer is disposed only when non-null, then nulled, so a repeated call does nothing and
    /// Init can run again.
    /// </summary>
    public static void Dispose() {
        if (iii_128 != null)
            iii_128.Dispose();
        if (fff_3 != null) 
            fff_3.Dispose();
        if (fff_4 != null) 
            fff_4.Dispose();
        if (fff_16 != null) 
            fff_16.Dispose();
        if (iii_array != null)
            iii_array.Dispose();
        if (iii != null) 
            iii.Dispose();

        iii_128 = null;
        fff_3 = null;
        fff_4 = null;
        fff_16 = null;
        iii_array = null;
        iii = null;
    }

}

public class MarshalWrapper {
	public static int[] PtrToIntArray(IntPtr pinnedMemory, int length)
	{
		int[] dest = new int[length];
		Marshal.Copy( pinnedMemory, dest, 0, length );
		return dest;
	}

	public static float[] PtrToFloatArray(IntPtr pinnedMemory, int length)
	{
		float[] dest = new float[length];
		Marshal.Copy( pinnedMemory, dest, 0, length );
		return dest;
	}

	public static byte[] PtrToByteArray(IntPtr pinnedMemory, int length)
	{
		byte[] dest = new byte[length];
		Marshal.Copy( pinnedMemory, dest, 0, length );
		return dest;
	}
}

}
