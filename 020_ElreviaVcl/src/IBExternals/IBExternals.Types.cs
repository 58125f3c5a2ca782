/*
 * Declares unsafe delegate types that read or write blob segments through raw character buffers.
 */
namespace Elrevia.Vcl.IBExternals
{
  public unsafe delegate short TISC_BlobGetSegment(nint BlobHandle, char* Buffer, int BufferSize, ref int ResultLength);
  public unsafe delegate void TISC_BlobPutSegment(nint BlobHandle, char* Buffer, short BufferLength);
}
