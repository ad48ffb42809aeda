/*
 * Holds process-wide licensing, company and product details as static fields behind plain get/set
 * properties. There is no validation and there are no defaults, so each string is null, IsSeller
 * is false and LicenseId is 0 until other code assigns them. Url_Help is the one computed member:
 * on each read it joins the formatted product home-site path, ClientAppId and a string-table
 * entry. Two delegate properties let other code supply factories for the flash and about forms.
 * Because the state is static, a value set once is seen by every reader in the process.
 */
using TorsaRen;
using System;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalnoVia.MINEREX.BizLogic
{
    public static class AgencyInfo
    {
        /// <summary>
        /// Starts as false until assigned; the property reads and writes this field directly.
        /// </summary>
        private static bool isSeller;
        public static bool IsSeller {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSeller; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isSeller = value; }
        }
        private static string licenseName;
        public static string LicenseName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseName = value; }
        }
        private static string licenseUser;
        public static string LicenseUser {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseUser; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseUser = value; }
        }
        /// <summary>
        /// Starts as 0 until assigned.
        /// </summary>
        private static int licenseId;
        public static int LicenseId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseId = value; }
        }
        /// <summary>
        /// Stored and returned unchanged; this class derives nothing from it.
        /// </summary>
        private static string licenseSalt;
        public static string LicenseSalt {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseSalt; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseSalt = value; }
        }
        /// <summary>
        /// Url_Help reads ClientAppId, so changing this value changes the help URL.
        /// </summary>
        private static string clientAppId;
        public static string ClientAppId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return clientAppId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { clientAppId = value; }
        }
        private static string companyName;
        public static string CompanyName { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return companyName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { companyName = value; }
        }
        private static string companyHomePage;
        public static string CompanyHomePage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return companyHomePage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { companyHomePage = value; }
        }
        private static string productCopyrightInfo;
        public static string ProductCopyrightInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return productCopyrightInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { productCopyrightInfo = value; }
        }
        private static string productSupportInfo;
        public static string ProductSupportInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return productSupportInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { productSupportInfo = value; }
        }
        private static string productName;
        public static string ProductName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return productName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { productName = value; }
        }
        /// <summary>
        /// Backing field for Url_ProductHomeSite. Url_Help reads it through that property, so it
        /// should be assigned before Url_Help is used.
        /// </summary>
        private static string productHomeSite;
        public static string Url_ProductHomeSite {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return productHomeSite; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { productHomeSite = value; }
        }
        /// <summary>
        /// Read-only, with no backing field, and rebuilt on every read. It concatenates three parts
        /// in order: ExUrl.FormatPath(Url_ProductHomeSite), then ClientAppId, then string 1196 from
        /// StringTable. C# string concatenation treats a null part as empty, so an unset
        /// ClientAppId drops out of the result rather than throwing.
        /// </summary>
        public static string Url_Help {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TorsaRen.Extend.ExUrl.FormatPath(Url_ProductHomeSite) + ClientAppId + StringTable.Strings.Get(1196); }
        }
        /// <summary>
        /// Unlike Url_Help, this URL is stored exactly as assigned rather than built from other
        /// values.
        /// </summary>
        private static string knowledgeBaseUrl;
        public static string Url_KB {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return knowledgeBaseUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { knowledgeBaseUrl = value; }
        }
        /// <summary>
        /// Null until assigned. Invoking the delegate returned by GetFlashFm while it is still null
        /// throws a NullReferenceException, so the factory must be set before any code creates the
        /// flash form.
        /// </summary>
        private static DlgGetForm getFlashForm;
        /// <summary>
        /// 创建 Flash 窗体实例的委托
        /// </summary>
        public static DlgGetForm GetFlashFm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return getFlashForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { getFlashForm = value; }
        }
        /// <summary>
        /// Follows the same pattern as GetFlashFm, for the about form.
        /// </summary>
        private static DlgGetForm getAboutForm;
        public static DlgGetForm GetAboutFm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return getAboutForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { getAboutForm = value; }
        }
    }
}
