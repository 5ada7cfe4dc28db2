#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute ("Inventur.Droid.Resource", IsApplication=true)]

namespace Inventur.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.1.0.5")]
	public partial class Resource
	{
		static Resource ()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
		}
	}
}
#pragma warning restore 1591
