/*
 * Stand-in for the native SSELibrary.dll, which is not here: plain C versions of the routines
 * that Norvetix calls through DllImport("SSELibrary.dll"), built as libSSELibrary.so beside
 * Norvetix.exe. Every routine works over `bytes` bytes; dst op= src is done byte by byte,
 * unsigned.
 */
#include <stdint.h>

typedef uint8_t u8;

#define BYTEWISE(name, expr) \
	void name(u8 *dst, const u8 *src, int bytes) \
	{ \
		for (int i = 0; i < bytes; i++) { \
			int a = dst[i], b = src[i]; \
			dst[i] = (u8)(expr); \
		} \
	}

BYTEWISE(SSE_AND, a & b)
BYTEWISE(SSE_OR, a | b)
BYTEWISE(SSE_XOR, a ^ b)
BYTEWISE(SSE_Adds_U8, a + b > 255 ? 255 : a + b)
BYTEWISE(SSE_Subs_U8, a - b < 0 ? 0 : a - b)
BYTEWISE(SSE_Avg_U8, (a + b + 1) / 2)
BYTEWISE(SSE_Max_U8, a > b ? a : b)
BYTEWISE(SSE_Min_U8, a < b ? a : b)
BYTEWISE(SSE_CmpEQ_I8, a == b ? 0xFF : 0)
BYTEWISE(SSE_CmpGT_U8, a > b ? 0xFF : 0)
BYTEWISE(SSE_CmpGTE_U8, a >= b ? 0xFF : 0)
BYTEWISE(SSE_CmpLT_U8, a < b ? 0xFF : 0)
BYTEWISE(SSE_CmpLTE_U8, a <= b ? 0xFF : 0)

/* Byte 3 of every 4-byte pixel; a trailing partial pixel is left as it is. */
void SetAlpha(u8 *dst, int bytes, int alpha)
{
	for (int i = 3; i < bytes; i += 4)
		dst[i] = (u8)alpha;
}

/* One pixel B, G, R, A a source byte: the channels whose bit is set in style (blue 1, green 2,
 * red 4) take the byte, the others 0; alpha is opaque. */
void Expand8To32(u8 *dst, const u8 *src, int bytes, int style)
{
	for (int i = 0; i < bytes; i++) {
		u8 v = src[i];
		dst[0] = (style & 1) ? v : 0;
		dst[1] = (style & 2) ? v : 0;
		dst[2] = (style & 4) ? v : 0;
		dst[3] = 255;
		dst += 4;
	}
}

void MakeBinary(u8 *dst, const u8 *src, int bytes)
{
	for (int i = 0; i < bytes; i++)
		dst[i] = src[i] >= 128 ? 255 : 0;
}

/* One step along the triangle wave of the pulse and rotate templates: a multiple of step rises
 * by step, stopping at 255, and any other value falls by step, stopping at 0. */
static u8 Propagate(int v, int step)
{
	if (v % step == 0)
		return (u8)(v + step > 255 ? 255 : v + step);
	return (u8)(v - step < 0 ? 0 : v - step);
}

void WavePropagation_U8(u8 *dst, const u8 *src, int bytes, int step)
{
	for (int i = 0; i < bytes; i++)
		dst[i] = Propagate(src[i], step);
}

/* wave takes src moved one step, dst the binary form of the new wave. */
void WavePropagationBinary_U8(u8 *dst, u8 *wave, const u8 *src, int bytes, int step)
{
	for (int i = 0; i < bytes; i++) {
		u8 v = Propagate(src[i], step);
		wave[i] = v;
		dst[i] = v >= 128 ? 255 : 0;
	}
}
