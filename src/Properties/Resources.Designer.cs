namespace NorvaTec.Client.Properties
{
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
   internal class Resources
   {
      private static global::System.Resources.ResourceManager resourceMan;
      private static global::System.Globalization.CultureInfo resourceCulture;

      [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
      internal Resources()
      {
      }

      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Resources.ResourceManager ResourceManager
      {
         get
         {
            if((resourceMan == null))
            {
               global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorvaTec.Client.Properties.Resources", typeof(Resources).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }

      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Globalization.CultureInfo Culture
      {
         get
         {
            return resourceCulture;
         }
         set
         {
            resourceCulture = value;
         }
      }


      internal static global::System.Drawing.Icon AppIcon
      {
         get
         {
            object obj = ResourceManager.GetObject("AppIcon", resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconCommunication
      {
         get
         {
            object obj = ResourceManager.GetObject("IconCommunication", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconCommStart
      {
         get
         {
            object obj = ResourceManager.GetObject("IconCommStart", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconCommStop
      {
         get
         {
            object obj = ResourceManager.GetObject("IconCommStop", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconRefresh
      {
         get
         {
            object obj = ResourceManager.GetObject("IconRefresh", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconUsbDriver
      {
         get
         {
            object obj = ResourceManager.GetObject("IconUsbDriver", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconHelp
      {
         get
         {
            object obj = ResourceManager.GetObject("IconHelp", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconInfo
      {
         get
         {
            object obj = ResourceManager.GetObject("IconInfo", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconManual
      {
         get
         {
            object obj = ResourceManager.GetObject("IconManual", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconNameplate
      {
         get
         {
            object obj = ResourceManager.GetObject("IconNameplate", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconAlibi
      {
         get
         {
            object obj = ResourceManager.GetObject("IconAlibi", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap BtnZero
      {
         get
         {
            object obj = ResourceManager.GetObject("BtnZero", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap BtnTare
      {
         get
         {
            object obj = ResourceManager.GetObject("BtnTare", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap BtnMplus
      {
         get
         {
            object obj = ResourceManager.GetObject("BtnMplus", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap BtnPrint
      {
         get
         {
            object obj = ResourceManager.GetObject("BtnPrint", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap ButtonZero
      {
         get
         {
            object obj = ResourceManager.GetObject("ButtonZero", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap ButtonTare
      {
         get
         {
            object obj = ResourceManager.GetObject("ButtonTare", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap ButtonMplus
      {
         get
         {
            object obj = ResourceManager.GetObject("ButtonMplus", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconLanguage
      {
         get
         {
            object obj = ResourceManager.GetObject("IconLanguage", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconFlagSr
      {
         get
         {
            object obj = ResourceManager.GetObject("IconFlagSr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconFlagEn
      {
         get
         {
            object obj = ResourceManager.GetObject("IconFlagEn", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconFlagDe
      {
         get
         {
            object obj = ResourceManager.GetObject("IconFlagDe", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconFlagIt
      {
         get
         {
            object obj = ResourceManager.GetObject("IconFlagIt", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap IconFlagSl
      {
         get
         {
            object obj = ResourceManager.GetObject("IconFlagSl", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static global::System.Drawing.Bitmap LogoNorvatec
      {
         get
         {
            object obj = ResourceManager.GetObject("LogoNorvatec", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }
   }
}
