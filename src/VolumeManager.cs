/*
 * Declares entry points of the native ChangeVolumeWindows library for reading and setting system
 * volume, and logs its test result on Start; if the library is absent, the first call throws
 * DllNotFoundException.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class VolumeManager : MonoBehaviour {

    [DllImport("ChangeVolumeWindows")]
    public static extern float GetSystemVolume(VolumeUnit vUnit);
    [DllImport("ChangeVolumeWindows")]
    public static extern void SetSystemVolume(double newVolume, VolumeUnit vUnit);

    [DllImport("ChangeVolumeWindows")]
    public static extern int test();

    public enum VolumeUnit
    {
        Decibel,
        Scalar
    }

    void Start()
    {
        Debug.Log(test().ToString());
    }
}
