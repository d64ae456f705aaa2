/*
 * Looks up UI strings from the ObveVik.Locale.Strings resources of the running assembly through
 * one shared ResourceManager, which either public method creates on first use.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;

namespace ObveVik
{
    class LocalizedString
    {

        private static System.Resources.ResourceManager rm;

        private static void Init()
        {
            if (rm == null)
            {
                rm = new System.Resources.ResourceManager("ObveVik.Locale.Strings",
                        Assembly.GetExecutingAssembly());
            }
        }

        public static void SetCulture(string cultureName)
        {
            Init();
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture(cultureName);

            try
            {
                // If loading the resource set for the culture throws, the error is printed and the
                // thread keeps its current culture.
                rm.GetResourceSet(ci, true, true);

                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public static string Get(string key)
        {
            Init();
            try
            {
                // GetString reads the current UI culture that SetCulture sets; if the lookup
                // throws, the key itself comes back as the text.
                return rm.GetString(key);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return key;
            }
        }
    }
}
