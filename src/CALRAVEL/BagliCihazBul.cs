/*
 * Reports the connected device model by asking the V1000 library for parameter 1; a zero status
 * gives "V1000", any other status an empty string.
 */
using System.Windows.Forms;

namespace CALRAVEL
{
    public static class BagliCihazBul
    {
        public static string Model()
        {
            string modelParameter = "";

            V1000DLL.V1000 v1000_lib = new V1000DLL.V1000(new Form(), "");

            int durum = v1000_lib.ParametreGetir(1, true, true);
            if (durum == 0) { modelParameter = "V1000"; }

            return modelParameter;
        }
    }
}
