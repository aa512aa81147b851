/*
 * Declares, as COM interop interfaces, the part of the Shell automation model that
 * NetworkConnection uses. Folder.Items yields FolderItems, and each FolderItem gives its Name, a
 * child folder through GetFolder and its Verbs. A FolderItemVerb runs through DoIt. TypeIdentifier
 * and the GUIDs let these local declarations stand for the shell's own interface types.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace Shell32
{	
	/// <summary>
	/// The folder interface.
	/// </summary>
	[TypeIdentifier]
	[DefaultMember("Title")]
    [ComImport]
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
	public interface Folder
	{
		/// <summary>
		/// DispId 0 makes Title the default property, in line with DefaultMember.
		/// </summary>
		[DispId(0)]
		string Title
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Returns the folder's contents, which can be enumerated through FolderItems.
		/// </summary>
		[DispId(1610743812)]
		[return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		FolderItems Items();
	}

	[TypeIdentifier]
    [ComImport]
    [Guid("744129E0-CBE5-11CE-8350-444553540000")]
	public interface FolderItems : IEnumerable
	{
		/// <summary>
		/// Like FolderItemVerbs, the enumerator member lets callers use foreach and Cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
		[DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new IEnumerator GetEnumerator();
	}

	[TypeIdentifier]
	[DefaultMember("Name")]
    [ComImport]
    [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
	public interface FolderItem
	{
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			// The setter renames the item.
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Typed as object because it is marshaled as IDispatch, so callers convert it to Folder
		/// themselves.
		/// </summary>
		[DispId(1610743814)]
		object GetFolder
		{
			[DispId(1610743814)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(1610743823)]
		[return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		FolderItemVerbs Verbs();
	}

	/// <summary>
	/// Name is the verb's menu text with its ampersand accelerator included, which is why callers
	/// compare against strings such as En&amp;able.
	/// </summary>
	[DefaultMember("Name")]
	[TypeIdentifier]
    [ComImport]
    [Guid("08EC3E00-50B0-11CF-960C-0080C7F4EE85")]
	public interface FolderItemVerb
	{
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Performs the verb as if it had been chosen from the item's context menu.
		/// </summary>
		[DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DoIt();
	}

	[TypeIdentifier]
    [ComImport]
    [Guid("1F8352C0-50B0-11CF-960C-0080C7F4EE85")]
	public interface FolderItemVerbs : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard new-enum member, and the custom marshaler turns the returned
		/// IEnumVARIANT into an IEnumerator.
		/// </summary>
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
		[DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new IEnumerator GetEnumerator();
	}
}
