using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Core.Aidl {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galvorio.torrelio.core.aidl']/interface[@name='IMessageEntity']"
	[Register ("com/galvorio/torrelio/core/aidl/IMessageEntity", "", "Com.Galvorio.Torrelio.Core.Aidl.IMessageEntityInvoker")]
	public partial interface IMessageEntity : IJavaObject {
	}
}
