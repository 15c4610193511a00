/*
 * Declares a static Program class that has no members.
 */
namespace TorroRen
{
    using System.Windows;

	public static class Program
	{

	}
}
