/*
 * Applies an Aspose.Email license from XML text held in the code: the text is encoded as UTF-8
 * into an in-memory stream and passed to License.SetLicense. Any exception is caught and kept only
 * in a local string, so a caller of ValidateLicense gets no signal of success or failure.
 */
using PstToOffice365Implementation;
using System;
using System.IO;
using System.Text;


namespace PstToOffice365Implementation
{
    public class CAsposeLicenseHandler
    {
        public static void ValidateLicense()
        {
            try
            {
                Aspose.Email.License License = new Aspose.Email.License();
                string strLicenseContent = @"<?xml version=""1.0""?>
<License>
 <Data>
    <LicensedTo>Example Software Ltd</LicensedTo>
    <EmailTo>licensing@vendor.example</EmailTo>
    <LicenseType>Developer OEM</LicenseType>
    <LicenseNote>One Developer And Unlimited Deployment Locations</LicenseNote>
    <OrderID>YOUR_ORDER_ID</OrderID>
    <UserID>YOUR_USER_ID</UserID>
    <OEM>This is a redistributable license</OEM>
    <Products>
      <Product>Aspose.Total for .NET</Product>
    </Products>
    <EditionType>Professional</EditionType>
    <SerialNumber>YOUR_SERIAL_NUMBER</SerialNumber>
    <SubscriptionExpiry>20211221</SubscriptionExpiry>
    <LicenseVersion>3.0</LicenseVersion>
    <LicenseInstructions>https://purchase.aspose.com/policies/use-license</LicenseInstructions>
  </Data>
<Signature>YOUR_LICENSE_SIGNATURE</Signature>
</License>";
                // SetLicense is given a stream here, so the XML string is first turned into UTF-8
                // bytes rather than read from a license file on disk.
                MemoryStream LicenceFileStream = new MemoryStream(Encoding.UTF8.GetBytes(strLicenseContent));
                License.SetLicense(LicenceFileStream);
            }
            catch (Exception ex)
            {
                string strError = ex.ToString();
            }

        }
    }
}
