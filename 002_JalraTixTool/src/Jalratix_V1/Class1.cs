/*
 * Declares an empty internal class that has no members.
 */
using Autodesk.AutoCAD.Runtime;
using ApplicationServices =  Autodesk.AutoCAD.ApplicationServices;

namespace Jalratix_V1
{
	internal class Class1
	{
	}
}
