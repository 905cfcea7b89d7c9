/*
 * Checks that tenant ID, client ID and client secret are all non-empty, in that order. It reports
 * only the first missing value through the ref message, or sets the ref flag when all three are
 * present.
 */
using System;

namespace GraphTokenGenrator
{
    public class CValidateCredtionals
    {
        /// <summary>
        /// bValid is only ever set to true, so the caller's starting value stands when a field is
        /// missing. Null and "" both count as missing; e.g. TenantId "x" with ClientId "" yields
        /// "Please enter Client ID.".
        /// </summary>
        public void ValidateCredtionals( string TenantId, string ClientId, string ClientSecret, ref string strErrorMessage, ref bool bValid)
        {
            try
            {
                if (!String.IsNullOrEmpty(TenantId))
                {
                    if (!String.IsNullOrEmpty(ClientId))
                    {
                        if (!String.IsNullOrEmpty(ClientSecret))
                        {
                            bValid = true;
                        }
                        else
                        {
                            strErrorMessage = "Please enter Client Secret.";
                        }
                    }
                    else
                    {
                        strErrorMessage = "Please enter Client ID.";
                    }
                }
                else
                {
                    strErrorMessage = "Please enter Tenant ID.";
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
