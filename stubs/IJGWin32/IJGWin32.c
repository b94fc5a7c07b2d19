/* Stand-in for the IJGWin32 DLL: IjgLessReadHeader and IjgLessReadData as IjgLessW.cs declares them,
   over a small decoder of lossless JPEG (ITU T.81 process 14, SOF3) of its own: Huffman tables,
   predictors 1-7, point transform, 2-16 bit precision, components in one or several scans, restart
   intervals of whole rows. Samples come out as 16 bits, pixel-interleaved, rows of stride pixels
   (width rounded up to 4, as IjgLessW.iWidth does). */
#include <stdint.h>
#include <string.h>

typedef struct { int32_t maxcode[18], valptr[17], mincode[17]; uint8_t val[256]; } Huff;
typedef struct { const uint8_t *p, *end; uint32_t acc; int n; } Bits;
typedef struct {
	int prec, width, height, nf, ri, id[256];
	Huff dc[4];
} Frame;

static unsigned u16( const uint8_t *p ) { return ( p[0] << 8 ) | p[1]; }

/* One bit of entropy-coded data: a stuffed 0xFF00 gives 0xFF, a marker gives zeros. */
static int getbit( Bits *b ) {
	if( 0 == b->n ) {
		b->acc = 0;
		if( b->p < b->end && !( 0xFF == b->p[0] && b->p + 1 < b->end && 0 != b->p[1] ) ) {
			b->acc = *b->p++;
			if( 0xFF == b->acc ) b->p++;
		}
		b->n = 8;
	}
	return ( b->acc >> --b->n ) & 1;
}

static int getbits( Bits *b, int n ) {
	int v = 0;
	while( n-- ) v = ( v << 1 ) | getbit( b );
	return v;
}

/* Code table from BITS and HUFFVAL (T.81 Annex C and F.2.2.3). */
static const uint8_t *readHuff( Huff *h, const uint8_t *p ) {
	int code = 0, k = 0;
	for( int l = 1; l <= 16; l++ ) {
		h->valptr[l] = k;
		h->mincode[l] = code;
		code += p[l - 1];
		k += p[l - 1];
		h->maxcode[l] = p[l - 1] ? code - 1 : -1;
		code <<= 1;
	}
	memcpy( h->val, p + 16, k > 256 ? 256 : k );
	return p + 16 + k;
}

/* The difference of one sample (T.81 H.1.2.2); a category of 16 means 32768. */
static int getDiff( Bits *b, const Huff *h ) {
	int code = 0;
	for( int l = 1; l <= 16; l++ ) {
		code = ( code << 1 ) | getbit( b );
		if( code <= h->maxcode[l] ) {
			int s = h->val[h->valptr[l] + code - h->mincode[l]];
			if( 16 == s ) return 32768;
			int v = getbits( b, s );
			return ( s && v < ( 1 << ( s - 1 ) ) ) ? v - ( 1 << s ) + 1 : v;
		}
	}
	return 0;
}

/* Decodes one scan into out (when not NULL); returns where the scan data ends. */
static const uint8_t *decodeScan( Frame *f, const uint8_t *p, const uint8_t *end, uint16_t *out, int stride ) {
	int ns = p[0], ci[4], td[4];
	for( int i = 0; i < ns && i < 4; i++ ) {
		ci[i] = f->id[p[1 + 2 * i]];
		td[i] = ( p[2 + 2 * i] >> 4 ) & 3;
	}
	int ss = p[1 + 2 * ns], pt = p[3 + 2 * ns] & 15;
	Bits b = { p + 4 + 2 * ns, end, 0, 0 };
	if( ns > 4 || NULL == out ) return b.p;
	int rowsPerRst = f->ri ? ( f->ri + f->width - 1 ) / f->width : 0;
	for( int y = 0; y < f->height; y++ ) {
		int first = 0 == y;
		if( y && rowsPerRst && 0 == y % rowsPerRst ) {
			/* Restart: skip to past the RSTn marker; the next row predicts as the first one. */
			while( b.p + 1 < end && !( 0xFF == b.p[0] && 0xD0 == ( b.p[1] & 0xF8 ) ) ) b.p++;
			b.p += 2;
			b.n = 0;
			first = 1;
		}
		for( int x = 0; x < f->width; x++ ) {
			for( int i = 0; i < ns; i++ ) {
				uint16_t *px = out + ( (long)y * stride + x ) * f->nf + ci[i];
				long lLine = (long)stride * f->nf, lPix = f->nf;
				int ra = x ? px[-lPix] >> pt : 0, rb = y ? px[-lLine] >> pt : 0, rc = x && y ? px[-lLine - lPix] >> pt : 0, pred;
				if( first ) pred = x ? ra : 1 << ( f->prec - pt - 1 );
				else if( 0 == x ) pred = rb;
				else switch( ss ) {
					case 1: pred = ra; break;
					case 2: pred = rb; break;
					case 3: pred = rc; break;
					case 4: pred = ra + rb - rc; break;
					case 5: pred = ra + ( ( rb - rc ) >> 1 ); break;
					case 6: pred = rb + ( ( ra - rc ) >> 1 ); break;
					case 7: pred = ( ra + rb ) >> 1; break;
					default: pred = 0; break;
				}
				*px = (uint16_t)( ( ( pred + getDiff( &b, &f->dc[td[i]] ) ) & 0xFFFF ) << pt );
			}
		}
	}
	return b.p;
}

/* Walks the markers; stops after SOF3 when out is NULL. Returns 0 on success. */
static int decode( const uint8_t *d, uint32_t len, Frame *f, uint16_t *out, int stride ) {
	const uint8_t *p = d, *end = d + len;
	int sof = 0;
	while( p + 1 < end ) {
		if( 0xFF != p[0] || 0xFF == p[1] || 0 == p[1] ) { p++; continue; }
		int m = p[1];
		p += 2;
		if( 0xD8 == m || ( 0xD0 <= m && m <= 0xD7 ) ) continue;
		if( 0xD9 == m ) break;
		if( p + 2 > end ) return 1;
		const uint8_t *seg = p + 2, *next = p + u16( p );
		if( next > end ) return 1;
		if( 0xC3 == m ) {
			f->prec = seg[0];
			f->height = u16( seg + 1 );
			f->width = u16( seg + 3 );
			f->nf = seg[5];
			for( int i = 0; i < f->nf; i++ ) f->id[seg[6 + 3 * i]] = i;
			sof = 1;
			if( NULL == out ) return 0;
		} else if( 0xC0 <= m && m <= 0xCF && 0xC4 != m && 0xC8 != m && 0xCC != m ) {
			return 1;
		} else if( 0xC4 == m ) {
			for( const uint8_t *q = seg; q < next; ) q = readHuff( &f->dc[q[0] & 3], q + 1 );
		} else if( 0xDD == m ) {
			f->ri = u16( seg );
		} else if( 0xDA == m ) {
			if( !sof ) return 1;
			next = decodeScan( f, seg, end, out, stride );
		}
		p = next;
	}
	return !sof;
}

int IjgLessReadHeader( void *compressedData, uint32_t uiLen, int *pComponents, int *pColSpc, int *pWidth, int *pStride, int *pHeight ) {
	Frame f;
	memset( &f, 0, sizeof( f ) );
	int iErr = decode( compressedData, uiLen, &f, NULL, 0 ) || f.nf < 1 || f.width < 1 || f.height < 1;
	*pComponents = iErr ? 0 : f.nf;
	*pColSpc = 1 == f.nf ? 1 : 3 == f.nf ? 2 : 0;
	*pWidth = f.width;
	*pStride = ( f.width + 3 ) & ~3;
	*pHeight = f.height;
	return iErr;
}

int IjgLessReadData( void *compressedData, uint32_t compLen, void *uncompData, uint32_t prepairedLen, uint32_t *uncompLen ) {
	int iNf, iColSpc, iWidth, iStride, iHeight;
	Frame f;
	*uncompLen = 0;
	if( IjgLessReadHeader( compressedData, compLen, &iNf, &iColSpc, &iWidth, &iStride, &iHeight ) ) return 1;
	uint64_t ulBytes = 2ull * iNf * iStride * iHeight;
	if( ulBytes > prepairedLen ) return 1;
	memset( &f, 0, sizeof( f ) );
	memset( uncompData, 0, ulBytes );
	if( decode( compressedData, compLen, &f, uncompData, iStride ) ) return 1;
	*uncompLen = (uint32_t)ulBytes;
	return 0;
}
