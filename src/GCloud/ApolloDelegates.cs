/*
 * Delegate signatures for sending to an object picked by a ulong id, with the target function
 * named by a string marshalled as a null-terminated ANSI char pointer. Variants add an int result,
 * a raw buffer pointer with its byte size, or a pointer to a struct.
 */
using System;
using System.Runtime.InteropServices;

namespace GCloud
{
    internal delegate void ApolloSendBufferDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr buffer, int size);
    internal delegate void ApolloSendMessageDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, [MarshalAs(UnmanagedType.LPStr)] string param);
    internal delegate void ApolloSendResultBufferDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, int result, IntPtr buffer, int size);
    internal delegate void ApolloSendResultDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, int result);
    /// <summary>
    /// Carries two separate blocks, a result struct and a payload buffer, each with its own size.
    /// </summary>
    internal delegate void ApolloSendResultStructBufferDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr resultBuffer, int resultSize, IntPtr buffer, int size);
    internal delegate void ApolloSendResultStructDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr resultBuffer, int size);
    internal delegate void ApolloSendStructDelegate(ulong objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr param);
}
