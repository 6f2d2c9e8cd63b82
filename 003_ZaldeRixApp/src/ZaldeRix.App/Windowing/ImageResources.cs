/*
 * Looks up bitmaps and DevExpress SVG images stored in this assembly's resources through one
 * lazily created ResourceManager. Each ResourceIcon method takes a resource name from
 * Localization.StringTable, fetches that object for the culture held in Culture, and casts it to
 * the method's return type. All methods share the cached manager and the culture setting, so
 * assigning Culture changes every later lookup. A name with no matching resource yields null,
 * while a stored object of another type makes the cast throw InvalidCastException.
 */
namespace ZaldeRix.App.Windowing
{
	/// <summary>
	/// 代表强类型的资源类，用于查找本地化的字符串等。
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class ImageResources
	{
		/// <summary>
		/// Cached manager, null until the ResourceManager property is first read.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Culture passed to every lookup. It is null by default, in which case ResourceManager
		/// uses the calling thread's CurrentUICulture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		/// <summary>
		/// There is nothing to initialise: all members are static, so no instance is needed to read
		/// resources.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ImageResources()
		{
		}

		/// <summary>
		/// 返回此类使用的缓存 ResourceManager 实例。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			// Builds the manager on first access, then returns the same cached instance to every
			// later caller, including all ResourceIcon methods.
			get
			{
				// ReferenceEquals tests for null directly, without going through any equality
				// operator overload.
				if (object.ReferenceEquals(resourceMan, null))
				{
					// Resources come from the assembly that defines this class, under the base
					// name given here. If no resource set for that base name can be found,
					// GetObject throws MissingManifestResourceException.
					global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("A.b", typeof(global::ZaldeRix.App.Windowing.ImageResources).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// 为使用此强类型资源类的所有资源查找
		/// 重写当前线程的 CurrentUICulture 属性。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			// Returns whatever was last assigned, or null if it was never set.
			get
			{
				return resourceCulture;
			}
			// Affects only lookups made after the assignment, and does so for every ResourceIcon
			// method at once.
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		/// Fetches the object named by GetString29 for resourceCulture and casts it to Bitmap; the
		/// result is null when no resource has that name.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon01()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString29(), resourceCulture);
		}

		/// <summary>
		/// First SVG lookup: the object named by GetString30 is cast to DevExpress SvgImage. Key
		/// numbers then rise by one per icon up to ResourceIcon19.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon02()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString30(), resourceCulture);
		}

		/// <summary>
		/// Same SVG lookup pattern, keyed by GetString31.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon03()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString31(), resourceCulture);
		}

		/// <summary>
		/// SvgImage fetched under the name from GetString32, using the shared culture.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon04()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString32(), resourceCulture);
		}

		/// <summary>
		/// SvgImage fetched under the name from GetString33.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon05()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString33(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString34; the result is null if that name is absent.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon06()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString34(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString35.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon07()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString35(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString36, resolved for resourceCulture.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon08()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString36(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString37.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon09()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString37(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString38; the cast throws if the stored object is not an SvgImage.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon10()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString38(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString39.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon11()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString39(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString40, resolved through the cached manager.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon12()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString40(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString41.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon13()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString41(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString42.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon14()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString42(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString43; the result is null if that name is absent.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon15()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString43(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString44.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon16()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString44(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString45.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon17()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString45(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString46.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon18()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString46(), resourceCulture);
		}

		/// <summary>
		/// Last of the consecutive SVG lookups, keyed by GetString47.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon19()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString47(), resourceCulture);
		}

		/// <summary>
		/// Unlike its neighbours, takes its key from GetString6 rather than the next number, and
		/// casts the result to Bitmap.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon20()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString6(), resourceCulture);
		}

		/// <summary>
		/// Resumes the key sequence at GetString48 and casts the result to SvgImage.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon21()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString48(), resourceCulture);
		}

		/// <summary>
		/// Bitmap lookup keyed by GetString49; this and the next three all return bitmaps.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon22()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString49(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString50.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon23()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString50(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString51, resolved for resourceCulture.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon24()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString51(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString52.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon25()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString52(), resourceCulture);
		}

		/// <summary>
		/// Switches back to SvgImage, keyed by GetString53; seven SVG lookups follow in a row.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon26()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString53(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString54.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon27()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString54(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString55.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon28()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString55(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString56; the result is null if that name is absent.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon29()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString56(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString57.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon30()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString57(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString58.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon31()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString58(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString59, closing this run of SVG lookups.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon32()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString59(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString60; seven bitmap lookups follow in a row.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon33()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString60(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString61.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon34()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString61(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString62.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon35()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString62(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString63; the cast throws if the stored object is not a Bitmap.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon36()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString63(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString64.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon37()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString64(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString65.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon38()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString65(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString66.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon39()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString66(), resourceCulture);
		}

		/// <summary>
		/// Single SvgImage between bitmap lookups, keyed by GetString67.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon40()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString67(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString68.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon41()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString68(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString69.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon42()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString69(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString70; three SVG lookups follow in a row.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon43()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString70(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString71.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon44()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString71(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString72.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon45()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString72(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString73.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon46()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString73(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString74; five SVG lookups follow in a row.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon47()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString74(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString75.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon48()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString75(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString76.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon49()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString76(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString77.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon50()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString77(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString78.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon51()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString78(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString79; eight bitmap lookups follow in a row.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon52()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString79(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString80.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon53()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString80(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString81.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon54()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString81(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString82; the result is null if that name is absent.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon55()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString82(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString83.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon56()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString83(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString84.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon57()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString84(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString85.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon58()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString85(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString86.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon59()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString86(), resourceCulture);
		}

		/// <summary>
		/// Single SvgImage lookup, keyed by GetString87.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon60()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString87(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString88; ten bitmap lookups follow in a row.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon61()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString88(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString89.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon62()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString89(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString90.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon63()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString90(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString91.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon64()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString91(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString92.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon65()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString92(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString93.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon66()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString93(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString94.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon67()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString94(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString95.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon68()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString95(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString96.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon69()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString96(), resourceCulture);
		}

		/// <summary>
		/// Bitmap keyed by GetString97.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon70()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString97(), resourceCulture);
		}

		/// <summary>
		/// SvgImage keyed by GetString98.
		/// </summary>
		internal static global::DevExpress.Utils.Svg.SvgImage ResourceIcon71()
		{
			return (global::DevExpress.Utils.Svg.SvgImage)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString98(), resourceCulture);
		}

		/// <summary>
		/// Final lookup: a Bitmap keyed by GetString99, the highest key number used.
		/// </summary>
		internal static global::System.Drawing.Bitmap ResourceIcon72()
		{
			return (global::System.Drawing.Bitmap)global::ZaldeRix.App.Windowing.ImageResources.ResourceManager.GetObject(global::Localization.StringTable.GetString99(), resourceCulture);
		}
	}
}
