/// <summary>
/// Internal class whose only content is two string constants, FodyVersion and RealmWeaver,
/// recording the versions of the Fody and Realm weaving tools that processed this assembly; it has
/// no methods and nothing here reads the constants.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Realm.Fody", "3.4.0.0")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:Element should begin with upper-case letter")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1633:File should have header")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1649:File name should match first type name")]
internal class ProcessedByFody
{
    internal const string FodyVersion = "3.0.3.0";
    internal const string RealmWeaver = "3.4.0.0";
}
