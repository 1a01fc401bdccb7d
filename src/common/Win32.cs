/*
 * Declares kernel32 and psapi imports and uses them in MinimizeRelease to run a garbage collection
 * and then shrink the process's working set.
 */
using System;
using System.Runtime.InteropServices;

namespace DalmeRex.common {
internal class Win32 {

    /// <summary>
    /// 프로세서 최적화 - 메모리 사용량 낮출 때
    /// </summary>
    [DllImport(@"KERNEL32.DLL", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern bool SetProcessWorkingSetSize(
        IntPtr pProcess,
        int dwMinimumWorkingSetSize,
        int dwMaximumWorkingSetSize
    );

    [DllImport(@"KERNEL32.DLL", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern IntPtr GetCurrentProcess();

    [DllImport("psapi")]
    public static extern bool EmptyWorkingSet(IntPtr hProcess);


    public static void MinimizeRelease() {
        // Passing -1 for both sizes asks Windows to trim as many pages as it can from the working
        // set.
        SetProcessWorkingSetSize(GetCurrentProcess(), -1, -1);
        GC.Collect();
        bool tr = true;
        // Repeats until WaitForPendingFinalizers and EmptyWorkingSet both finish without a
        // COMException; any other exception leaves the loop by propagating.
        while (tr) {
            try {
                GC.WaitForPendingFinalizers();
                EmptyWorkingSet(GetCurrentProcess());
                tr = false;
            }
            catch (COMException e) {
                Console.WriteLine(e.ToString());
            }
        }

        GC.Collect();
    }
}
}
