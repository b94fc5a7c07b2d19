// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.dll): the members OverlayRenderer calls. No real rendering.
using System;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
	}
}
