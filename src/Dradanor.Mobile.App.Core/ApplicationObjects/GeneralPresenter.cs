/*
 * Supplies user-facing text and fixed settings to the presentation code. It covers dialog titles
 * and bodies, button captions, help and permission prompts, tuning numbers, analytics event names,
 * and the full terms of use in plain and HTML form. Nearly every value is a hard-coded literal
 * returned by an expression-bodied property. Only the unknown and map analytics names are looked
 * up when read, through the MvvmCross text provider held in _textProvider. Instance members need a
 * constructed instance, built either with an injected provider or through the parameterless
 * constructor, which takes one from the MvvmCross IoC container. The terms text, its HTML form and
 * the show/hide captions are static, so they can be read without an instance and without touching
 * the container.
 */
using System;
using MvvmCross;
using MvvmCross.Localization;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    /// <summary>
    /// Holds no per-instance state apart from the text provider, so instances differ only in which
    /// provider they use. Each property getter runs again on every read. For a literal property
    /// that returns the same string each time. For a provider-backed property it means a fresh
    /// lookup on each access.
    /// </summary>
    public class GeneralPresenter
    {
        /// <summary>
        /// Assigned only in a constructor and read only by GetText and GetInt. Nothing here checks
        /// it for null. A null passed to the first constructor is therefore accepted silently and
        /// only shows up as a NullReferenceException when a provider-backed property such as
        /// AnalyticsViewMap or AnalyticsUnknown is read.
        /// </summary>
        private readonly IMvxTextProvider _textProvider;

        /// <summary>
        /// Takes the provider from the caller, so this path works even when the MvvmCross IoC
        /// container has not been set up, for example when a presenter is built by hand with a
        /// substitute provider.
        /// </summary>
        public GeneralPresenter(IMvxTextProvider textProvider)
        {
            _textProvider = textProvider;
        }

        /// <summary>
        /// For callers that have no provider to hand in. It resolves IMvxTextProvider from the
        /// MvvmCross IoC container during construction. The container must therefore be
        /// initialized, with a provider registered, before this constructor runs, or construction
        /// itself fails rather than the first text lookup.
        /// </summary>
        public GeneralPresenter()
        {
            // Resolution happens exactly once per instance. The presenter keeps this provider for
            // its lifetime, so a later change to the container registration does not reach an
            // instance that already exists.
            _textProvider = Mvx.IoCProvider.Resolve<IMvxTextProvider>();
        }

        /// <summary>
        /// Looks a key up under the namespace and type key taken from Utils.Constants, so every
        /// provider-backed property in this class reads from the same text group. For example,
        /// AnalyticsViewMap calls this with "an_map" and gets whatever the provider returns for
        /// that namespace, type and key. No fallback, trimming or default is applied here.
        /// </summary>
        private string GetText(string key) => _textProvider.GetText(Utils.Constants.GeneralNamespace, Utils.Constants.Shared, key);
        /// <summary>
        /// Performs the same lookup as GetText, then converts the text with int.Parse, which uses
        /// the current culture. A stored "24" yields 24, while "24 hours" throws FormatException. A
        /// value beyond the int range throws OverflowException, and a null result throws
        /// ArgumentNullException.
        /// </summary>
        private int GetInt(string key) => int.Parse(_textProvider.GetText(Utils.Constants.GeneralNamespace, Utils.Constants.Shared, key));

        /// <summary>
        /// Both captions are literals rather than GetText lookups. They are therefore unaffected by
        /// which text provider the instance holds and stay the same for every instance.
        /// </summary>
        public string Ok => "Ok";
        public string Cancel => "Cancel";
        /// <summary>
        /// Title of the notice shown before a doctor is saved. It pairs with the body on the next
        /// line, which warns that saved details live on the device.
        /// </summary>
        public string SavedDoctorsAlertTitle => "Save Doctor";
        /// <summary>
        /// The body joins two literals. The first ends with a space, so the result reads as one
        /// paragraph: "…to your device. If your device is accessed…" with a single space between
        /// the two sentences.
        /// </summary>
        public string SavedDoctorsAlertBody => "Saving a doctor saves their details to your device. " + "If your device is accessed by someone else, they could view this data.";
        /// <summary>
        /// Same title-and-body pattern as the doctor notice, written as one literal, with claim
        /// wording in place of doctor wording.
        /// </summary>
        public string SavedClaimsAlertTitle => "Save Claim";
        public string SavedClaimsAlertBody => "Saving a claim saves the claim details to your device. If your device is accessed by someone else, they could view this data.";
        /// <summary>
        /// Confirmation for removing one saved doctor. It differs from the clear-all pair further
        /// down, whose wording covers every saved provider at once.
        /// </summary>
        public string RemoveDoctorAlertTitle => "Remove Saved Doctor";
        public string RemoveDoctorAlertBody => "Are you sure you want to remove this doctor from your saved doctors list?";
        /// <summary>
        /// Single-item removal confirmation for claims, the counterpart of the doctor pair above.
        /// </summary>
        public string RemoveClaimAlertTitle => "Remove Saved Claim";
        public string RemoveClaimAlertBody => "Are you sure you want to remove this claim from your saved claims list?";
        /// <summary>
        /// Bulk-clear prompts. The title ends with a question mark, so it reads as the question
        /// itself, and the body states that every saved claim goes, not just one.
        /// </summary>
        public string ClearClaimsTitle => "Clear All Claims?";
        public string ClearClaimsBody => "This will remove all of your saved claims.";
        /// <summary>
        /// Provider counterpart of the claim clear-all prompt. Its wording says "providers" where
        /// the single-removal pair says "doctor".
        /// </summary>
        public string ClearProvidersTitle => "Clear All Providers?";
        public string ClearProvidersBody => "This will remove all of your saved providers.";
        /// <summary>
        /// A notice with no title partner. Its wording points to a Settings menu reached through an
        /// icon at the top of every screen, so it has to stay in step with where that entry point
        /// actually is.
        /// </summary>
        public string ChangePlan => "You can always change your plan in the Settings menu using the icon at the top of any screen.";
        /// <summary>
        /// Title of the prefix help dialog. The escaped quotes put literal double quotes around
        /// Member ID in the text the user sees.
        /// </summary>
        public string PrefixHelpTitle => "What if my card does not have three letters under \"Member ID\"?";
        /// <summary>
        /// Directs users whose card lacks a prefix to search by plan instead, or to call the number
        /// on their card. The literal contains double spaces after some sentences, and these are
        /// returned exactly as written.
        /// </summary>
        public string PrefixHelpBody => "If you have dental insurance only or if you are a member outside Louisiana, your ID card may not have a prefix.  Please search by \"Plan\".  If you don't know which plan to choose, please call the phone number on the back of your ID card for help.";
        /// <summary>
        /// Pair shown when a prefix lookup returns no plan. The body asks the user to re-check the
        /// prefix they entered rather than suggesting the plan search.
        /// </summary>
        public string PrefixNotFoundTitle => "No Plan Found";
        public string PrefixNotFoundBody => "Check that you entered the prefix on your card correctly.";

        /// <summary>
        /// Kept in display form with parentheses, a space and a dash. Anything that uses it to dial
        /// receives those characters along with the digits.
        /// </summary>
        public string CustomerServicePhone => "(800) 555-0199";

        /// <summary>
        /// Location prompt text: one caption to enable and one to decline. The title and
        /// description follow.
        /// </summary>
        public string EnableLocationServices => "Enable";
        public string IgnoreLocationServices => "Do Not Enable";
        public string LocationServices => "Location Services";
        /// <summary>
        /// The description says only some features need location, which fits a prompt that offers a
        /// decline choice alongside the enable choice.
        /// </summary>
        public string LocationServicesDescription => "You must activate location services in order to use some features.";

        /// <summary>
        /// The connectivity prompt has two enable captions, one per network type, plus one decline
        /// caption. The location prompt has a single enable caption.
        /// </summary>
        public string EnableWifiService => "Wi-Fi";
        public string EnableMobileNetworkService => "Mobile Data";
        public string IgnoreConnectivityServices => "Do Not Connect";
        /// <summary>
        /// Title and description for the connectivity prompt. The description says all features are
        /// available with Internet access.
        /// </summary>
        public string ConnectivityServices => "Wireless Connection";
        public string ConnectivityServicesDescription => "You can use all of this app's features when you have Internet access.";

        /// <summary>
        /// A bare file name with no directory part, so whoever reads or writes it must combine it
        /// with a storage location.
        /// </summary>
        public string PromotionFileName => "promotion.txt";
        /// <summary>
        /// Plain integers with no unit attached and nothing here that converts them. What they
        /// measure depends entirely on the code that reads them, and changing either value affects
        /// every reader at once.
        /// </summary>
        public int PromotionsCacheTimeout => 24;
        public int PromotionsScrollTime => 5;

        /// <summary>
        /// Three swipe tuning integers returned as fixed values. This class neither relates them to
        /// one another nor attaches units, so their effect is decided by the gesture code that
        /// reads them.
        /// </summary>
        public int SwipeMinDistance => 120;
        public int SwipeMaxOffPath => 250;
        public int SwipeThresholdVelocity => 200;

        /// <summary>
        /// The two literals join with "\n\n", so the text shows the apology, then one blank line,
        /// then the download suggestion. It uses a fixed line feed, whereas the terms text below
        /// uses Environment.NewLine.
        /// </summary>
        public string OutOfArea => "We're sorry, but we can't find any relevant results near you."
                                + "\n\nPlease download the Blue National Doctor and Hospital Finder app to find a provider near you.";

        /// <summary>
        /// Static readonly, so the terms title can be read without constructing a presenter and
        /// cannot be reassigned once the type's static fields are initialized.
        /// </summary>
        public static readonly string TermsTitle = "Terms and Conditions DRADANOR Mobile App";
        /// <summary>
        /// Plain-text terms. Each paragraph ends with two Environment.NewLine values, giving one
        /// blank line between paragraphs where NewLine is a single line feed. The contact lines use
        /// the same pair after each line. After the telephone line, two newlines are followed by
        /// three more, so five in total come before the closing line and leave a wider gap there.
        /// The string is built once, when the class's static fields are initialized, and then
        /// shared by every reader.
        /// </summary>
        public static readonly string TermsBody = "PLEASE READ THESE TERMS AND CONDITIONS OF USE PRIOR TO USING THIS APP" + Environment.NewLine + Environment.NewLine +
                                                "Northwind Mutual Underwriters doing business as Contoso Care Plan (DRADANOR) owns, operates, and makes available this mobile application (“App” or “app”). DRADANOR and its subsidiaries, Contoso Managed Care Group and Fabrikam Assurance Group are independent licensees of the Tailspin Health Alliance. DRADANOR or one or more of its subsidiaries are the sole source of any insurance product or service branded as a DRADANOR product. DRADANOR and Contoso Managed Care Group offer medical and dental coverage; Fabrikam Assurance Group offers life insurance products." + Environment.NewLine + Environment.NewLine +
                                                "All app users (\"you\", \"your\" and \"they\") represent and warrant that they are at least 18 years old, they understand and agree to these Terms and Conditions of Use (“Terms”) and acknowledge and understand that use of this app is conditioned on the acceptance of, without modification, and compliance with all Terms (defined as the Terms and Conditions). By using this app, you represent that you have read, understand, and agree to be bound by these Terms." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR reserves the right at its discretion to modify the Terms. Your use of this app after any such modification is posted constitutes your agreement to be bound by the modified Terms." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR or third parties granting DRADANOR use permissions own all material (\"Materials\") displayed or transmitted on or through this app, including but not limited to text, photographs, images, illustrations, video clips, audio clips, and graphics.  All Materials are protected by United States and international copyright, trademarks, service marks, and other proprietary rights, and various state and federal laws." + Environment.NewLine + Environment.NewLine +
                                                "Except as provided in these Terms, you may not copy, reproduce, publish, transmit, transfer, sell, rent, modify, create derivative works from, distribute, repost, perform, display, or in any way commercially exploit the Materials carried on this Web site, nor may you infringe upon any of the copyrights or other intellectual property rights contained in the Materials. You may not remove or alter, nor cause to be removed or altered, any copyright, trademark, or other proprietary notices or visual marks and logos from the Materials." + Environment.NewLine + Environment.NewLine +
                                                "You acquire no rights or license whatsoever in the Materials other than the limited rights to use the app in accordance with these Terms. You may only access or download Materials through this app and solely in accordance with the Terms. DRADANOR reserves any intellectual property rights not expressly granted under these Terms." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR reserves the right to modify, update, suspend, discontinue, or restrict the use of or access to this app or any portion of this app, at any time and without notice or liability." + Environment.NewLine + Environment.NewLine +
                                                "You are liable to DRADANOR for any and all claims, actions, losses, damages, costs and expenses (including attorney fees) for any claim, damage, or demand arising from your action or use of this app including any alleged violation of any copyright, trademark, or infringement, or other intellectual property allegation." + Environment.NewLine + Environment.NewLine +
                                                "You are not authorized to link to this app without DRADANOR executive written permission. Further, No portion of this app may be \"included into\" or \"framed into\" another app or online presence without DRADANOR executive written permission." + Environment.NewLine + Environment.NewLine +
                                                "Your unauthorized use of the information on or gained from this app is prohibited. Modification of the DRADANOR content or use of the content for any unauthorized purpose is a violation of DRADANOR copyright, service marks and other proprietary rights." + Environment.NewLine + Environment.NewLine +
                                                "If you do not agree with the and do not wish to be bound by the Terms please do not use this app or download any Materials from this app." + Environment.NewLine + Environment.NewLine +
                                                "COPYRIGHT AND USE:" + Environment.NewLine + Environment.NewLine +
                                                "Copyright (c) 2014, All Rights Reserved. Contoso Care Plan (DRADANOR)." + Environment.NewLine + Environment.NewLine +
                                                "All service marks, trademarks and registered items are the sole and exclusive property of DRADANOR unless otherwise noted. All rights are reserved." + Environment.NewLine + Environment.NewLine +
                                                "NOT MEDICAL ADVICE:" + Environment.NewLine + Environment.NewLine +
                                                "THE CONTENT OF THIS APP IS PROVIDED AS GENERAL INFORMATION ONLY AND IS NOT MEDICAL, LEGAL, OR HEALTH PLAN PURCHASING ADVICE. THE INFORMATION ON THIS APP IS NOT DESIGNED TO REPLACE HEALTH CARE OR MEDICAL ADVICE FROM A HEALTH CARE PROFESSIONAL. ALL QUESTIONS ABOUT INDIVIDUAL CARE AND TREATMENT SHOULD BE REFERRED TO YOUR HEALTH CARE PROVIDER." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR has designed this app to provide information to DRADANOR members like you regarding our products and services in general. Nothing contained on this app should be construed as medical advice, medical opinion, diagnosis or treatment.  By installing and using this app you consent to the collection of data about you, your use of the app, and your DRADANOR member status by DRADANOR to improve the security, functionality and availability of the app and the tools provided by the app.  You should review the DRADANOR Privacy Policy,  which is accessible on our web site and in the app, regarding our collection and use of data.  If you do not consent you should uninstall the app." + Environment.NewLine + Environment.NewLine +
                                                "LEGAL/JURISDICTION:" + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR primarily serves individuals residing in Louisiana and employers whose principal place of business is in Louisiana. Through its association with the Tailspin Health Alliance, DRADANOR also serves the Louisiana employees of non-Louisiana based employers." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR and its subsidiaries are licensed to underwrite health, dental and life coverage in the state of Louisiana only and do not engage in the business of insurance outside Louisiana except as may be permitted by law. Except as described otherwise, all materials in the DRADANOR app are made available only to provide information about DRADANOR. DRADANOR controls and operates this app from its headquarters in Baton Rouge, Louisiana, and makes no representation that these materials are appropriate or available for use in other locations. The descriptions of products and services on this app are not intended to constitute offers to sell or solicitations in connection with any product or services, and not all products and services are available in all areas to all persons. Services and products are subject to applicable laws and regulations. If you are interested in a particular product or service, you should contact DRADANOR Customer Service to obtain additional information about a product or service, or to speak with an agent." + Environment.NewLine + Environment.NewLine +
                                                "By accessing, transmitting, using, or viewing any information on this app, you irrevocably agree to be subject to personal jurisdiction in the state of Louisiana. Any claim or dispute arising out of accessing, transmitting, using, or viewing any information on this app shall be exclusively venued in East Baton Rouge Parish, Louisiana, and shall be exclusively governed by the laws of the state of Louisiana, without regards to any conflicts of law." + Environment.NewLine + Environment.NewLine +
                                                "If any of the provisions of these Terms are held to be not enforceable by a court or other tribunal of competent jurisdiction, then such provisions shall be limited or eliminated to the minimum extent necessary so that this Agreement shall otherwise remain in full force and effect." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR's failure to act with respect to a breach by you or others of these Terms does not waive DRADANOR's right to act with respect to subsequent or similar breaches. These Terms set forth the entire understanding and Agreement between DRADANOR and you with respect to the app, its uses and services." + Environment.NewLine + Environment.NewLine +
                                                "DISCLAIMER:" + Environment.NewLine + Environment.NewLine +
                                                "USE OF THIS APP IS AT YOUR OWN RISK. DRADANOR DISCLAIMS ALL WARRANTIES, EXPRESS AND IMPLIED." + Environment.NewLine + Environment.NewLine +
                                                "Information contained on this app is furnished free of charge and for informational purposes only. Although we may update the content of this app from time to time, information changes rapidly. DRADANOR has no obligation to update the information." + Environment.NewLine + Environment.NewLine +
                                                "Therefore, some of the information and graphics on this app may contain inaccuracies, typographical errors or out-of-date information. Your use of this app and the information and graphics contained on this app are at your own risk. DRADANOR does NOT warrant, represent or guarantee the accuracy, timeliness or completeness of this app or any of the information or graphics contained on this app. DRADANOR ASSUMES NO RESPONSIBILITY FOR ERRORS OR OMISSIONS IN THE INFORMATION ON THIS APP OR OTHER DOCUMENTS THAT ARE REFERENCED BY OR LINKED TO THIS app. DRADANOR will not be liable to you or anyone else for any decision made or action taken by you or anyone else in reliance on materials or information obtained or downloaded from this app, or any direct, indirect, consequential, incidental, special, or similar damages even if DRADANOR is advised of the possibility of such damages." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR does not guarantee continuous, uninterrupted service to this app. Operation of this app may be interfered with by numerous factors outside DRADANOR's control." + Environment.NewLine + Environment.NewLine +
                                                "THIS APP AND ALL MATERIALS CONTAINED ON THIS SITE, INCLUDING BUT NOT LIMITED TO INFORMATION, GRAPHICS, AUDIO, VIDEO, SOFTWARE AND OTHER DATA, IF ANY, ARE PROVIDED \"AS IS\" WITHOUT EXPRESS OR IMPLIED WARRANTIES OR GUARANTEES OF ANY KIND, INCLUDING BUT NOT LIMITED TO ANY WARRANTY OF MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE, NON-INFRINGEMENT, OR LIMITATION OF LIABILITY." + Environment.NewLine + Environment.NewLine +
                                                "IN NO EVENT WILL DRADANOR BE LIABLE, WHETHER IN TORT OR CONTRACT OR UNDER ANY OTHER LEGAL LIABILITY (INCLUDING STRICT LIABILITY AND NEGLIGENCE) FOR LOST PROFITS OR REVENUES, LOSS OR INTERRUPTION OF USE, LOST OR DAMAGED DATA OR SECURITY, DAMAGES, COSTS, EXPENSES, OR FOR ANY ECONOMIC LOSS, ANY INDIRECT, EXEMPLARY, SPECIAL, INCIDENTAL, CONSEQUENTIAL OR SIMILAR DAMAGES ARISING FROM OR RELATING TO VIEWING, USING OR ACCESSING THIS APP, EVEN IF DRADANOR HAD BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES. BY VIEWING, USING OR ACCESSING THIS APP, YOU AGREE THAT THE TOTAL AGGREGATE LIABILITY OF DRADANOR AND ITS SUBSIDIARIES ARISING FROM USE OR RELATED TO USE OR VIEWING OF THIS APP SHALL NOT EXCEED ONE HUNDRED ($100.00) DOLLARS." + Environment.NewLine + Environment.NewLine +
                                                "LINKS:" + Environment.NewLine + Environment.NewLine +
                                                "Please note that once you leave this app, either by using a link we have provided for your convenience, or by specifying your own destination, DRADANOR accepts no responsibility for the content, products and/or services provided at non-DRADANOR locations. DRADANOR does not regularly review the content of other apps. The links contained on this app do not imply any endorsement or sponsorship of any other app or any of the products or services that may be offered on any other app. DRADANOR does not control, endorse, promote, or have any affiliation with any other app unless expressly stated on this app." + Environment.NewLine + Environment.NewLine +
                                                "DRADANOR expressly disclaims any responsibility for any third-party apps, which are provided for your convenience on an \"as is\" basis without warranties of any kind, express or implied." + Environment.NewLine + Environment.NewLine +
                                                "If you have any questions or comments regarding our Terms and Conditions of Use please contact:" + Environment.NewLine + Environment.NewLine +
                                                "Legal Affairs Department" + Environment.NewLine + Environment.NewLine +
                                                "Contoso Care Plan" + Environment.NewLine + Environment.NewLine +
                                                "100 Example Avenue" + Environment.NewLine + Environment.NewLine +
                                                "Springfield, ST 00000" + Environment.NewLine + Environment.NewLine +
                                                "Telephone: 555.555.0100" + Environment.NewLine + Environment.NewLine +
                                                Environment.NewLine + Environment.NewLine + Environment.NewLine +
                                                "Updated June 4th, 2024";

        /// <summary>
        /// HTML form of the same terms, wrapped in html and body tags. Paragraph ends become
        /// &lt;/p&gt; and contact lines are separated by &lt;br&gt;, so any wording change must be
        /// made here and in TermsBody alike. The privacy sentence is an interpolated string that
        /// puts AppConfig.PrivacyPolicyUrl into an anchor's href. As a static readonly field, this
        /// captures that value once during static initialization, and every later read returns the
        /// captured text. Quotes appear as escaped straight quotes where the plain version uses
        /// typographic ones.
        /// </summary>
        public static readonly string TermsBodyHtml = "<html><body>" +
                                                "PLEASE READ THESE TERMS AND CONDITIONS OF USE PRIOR TO USING THIS APP</p>" +
                                                "Northwind Mutual Underwriters doing business as Contoso Care Plan (DRADANOR) owns, operates, and makes available this mobile application (\"App\" or \"app\"). DRADANOR and its subsidiaries, Contoso Managed Care Group and Fabrikam Assurance Group are independent licensees of the Tailspin Health Alliance. DRADANOR or one or more of its subsidiaries are the sole source of any insurance product or service branded as a DRADANOR product. DRADANOR and Contoso Managed Care Group offer medical and dental coverage; Fabrikam Assurance Group offers life insurance products.</p>" +
                                                "All app users (\"you\", \"your\" and \"they\") represent and warrant that they are at least 18 years old, they understand and agree to these Terms and Conditions of Use (\"Terms\") and acknowledge and understand that use of this app is conditioned on the acceptance of, without modification, and compliance with all Terms (defined as the Terms and Conditions). By using this app, you represent that you have read, understand, and agree to be bound by these Terms.</p>" +
                                                "DRADANOR reserves the right at its discretion to modify the Terms. Your use of this app after any such modification is posted constitutes your agreement to be bound by the modified Terms.</p>" +
                                                "DRADANOR or third parties granting DRADANOR use permissions own all material (\"Materials\") displayed or transmitted on or through this app, including but not limited to text, photographs, images, illustrations, video clips, audio clips, and graphics.  All Materials are protected by United States and international copyright, trademarks, service marks, and other proprietary rights, and various state and federal laws.</p>" +
                                                "Except as provided in these Terms, you may not copy, reproduce, publish, transmit, transfer, sell, rent, modify, create derivative works from, distribute, repost, perform, display, or in any way commercially exploit the Materials carried on this Web site, nor may you infringe upon any of the copyrights or other intellectual property rights contained in the Materials. You may not remove or alter, nor cause to be removed or altered, any copyright, trademark, or other proprietary notices or visual marks and logos from the Materials.</p>" +
                                                "You acquire no rights or license whatsoever in the Materials other than the limited rights to use the app in accordance with these Terms. You may only access or download Materials through this app and solely in accordance with the Terms. DRADANOR reserves any intellectual property rights not expressly granted under these Terms.</p>" +
                                                "DRADANOR reserves the right to modify, update, suspend, discontinue, or restrict the use of or access to this app or any portion of this app, at any time and without notice or liability.</p>" +
                                                "You are liable to DRADANOR for any and all claims, actions, losses, damages, costs and expenses (including attorney fees) for any claim, damage, or demand arising from your action or use of this app including any alleged violation of any copyright, trademark, or infringement, or other intellectual property allegation.</p>" +
                                                "You are not authorized to link to this app without DRADANOR executive written permission. Further, No portion of this app may be \"included into\" or \"framed into\" another app or online presence without DRADANOR executive written permission.</p>" +
                                                "Your unauthorized use of the information on or gained from this app is prohibited. Modification of the DRADANOR content or use of the content for any unauthorized purpose is a violation of DRADANOR copyright, service marks and other proprietary rights.</p>" +
                                                "If you do not agree with the and do not wish to be bound by the Terms please do not use this app or download any Materials from this app.</p>" +
                                                "COPYRIGHT AND USE:</p>" +
                                                "Copyright (c) 2014, All Rights Reserved. Contoso Care Plan (DRADANOR).</p>" +
                                                "All service marks, trademarks and registered items are the sole and exclusive property of DRADANOR unless otherwise noted. All rights are reserved.</p>" +
                                                "NOT MEDICAL ADVICE:</p>" +
                                                "THE CONTENT OF THIS APP IS PROVIDED AS GENERAL INFORMATION ONLY AND IS NOT MEDICAL, LEGAL, OR HEALTH PLAN PURCHASING ADVICE. THE INFORMATION ON THIS APP IS NOT DESIGNED TO REPLACE HEALTH CARE OR MEDICAL ADVICE FROM A HEALTH CARE PROFESSIONAL. ALL QUESTIONS ABOUT INDIVIDUAL CARE AND TREATMENT SHOULD BE REFERRED TO YOUR HEALTH CARE PROVIDER.</p>" +
                                                $"DRADANOR has designed this app to provide information to DRADANOR members like you regarding our products and services in general. Nothing contained on this app should be construed as medical advice, medical opinion, diagnosis or treatment.  By installing and using this app you consent to the collection of data about you, your use of the app, and your DRADANOR member status by DRADANOR to improve the security, functionality and availability of the app and the tools provided by the app.  You should review the <a href=\"{AppConfig.PrivacyPolicyUrl}\">DRADANOR Privacy Policy</a>,  which is accessible on our web site and in the app, regarding our collection and use of data.  If you do not consent you should uninstall the app.</p>" +
                                                "LEGAL/JURISDICTION:</p>" +
                                                "DRADANOR primarily serves individuals residing in Louisiana and employers whose principal place of business is in Louisiana. Through its association with the Tailspin Health Alliance, DRADANOR also serves the Louisiana employees of non-Louisiana based employers.</p>" +
                                                "DRADANOR and its subsidiaries are licensed to underwrite health, dental and life coverage in the state of Louisiana only and do not engage in the business of insurance outside Louisiana except as may be permitted by law. Except as described otherwise, all materials in the DRADANOR app are made available only to provide information about DRADANOR. DRADANOR controls and operates this app from its headquarters in Baton Rouge, Louisiana, and makes no representation that these materials are appropriate or available for use in other locations. The descriptions of products and services on this app are not intended to constitute offers to sell or solicitations in connection with any product or services, and not all products and services are available in all areas to all persons. Services and products are subject to applicable laws and regulations. If you are interested in a particular product or service, you should contact DRADANOR Customer Service to obtain additional information about a product or service, or to speak with an agent.</p>" +
                                                "By accessing, transmitting, using, or viewing any information on this app, you irrevocably agree to be subject to personal jurisdiction in the state of Louisiana. Any claim or dispute arising out of accessing, transmitting, using, or viewing any information on this app shall be exclusively venued in East Baton Rouge Parish, Louisiana, and shall be exclusively governed by the laws of the state of Louisiana, without regards to any conflicts of law.</p>" +
                                                "If any of the provisions of these Terms are held to be not enforceable by a court or other tribunal of competent jurisdiction, then such provisions shall be limited or eliminated to the minimum extent necessary so that this Agreement shall otherwise remain in full force and effect.</p>" +
                                                "DRADANOR's failure to act with respect to a breach by you or others of these Terms does not waive DRADANOR's right to act with respect to subsequent or similar breaches. These Terms set forth the entire understanding and Agreement between DRADANOR and you with respect to the app, its uses and services.</p>" +
                                                "DISCLAIMER:</p>" +
                                                "USE OF THIS APP IS AT YOUR OWN RISK. DRADANOR DISCLAIMS ALL WARRANTIES, EXPRESS AND IMPLIED.</p>" +
                                                "Information contained on this app is furnished free of charge and for informational purposes only. Although we may update the content of this app from time to time, information changes rapidly. DRADANOR has no obligation to update the information.</p>" +
                                                "Therefore, some of the information and graphics on this app may contain inaccuracies, typographical errors or out-of-date information. Your use of this app and the information and graphics contained on this app are at your own risk. DRADANOR does NOT warrant, represent or guarantee the accuracy, timeliness or completeness of this app or any of the information or graphics contained on this app. DRADANOR ASSUMES NO RESPONSIBILITY FOR ERRORS OR OMISSIONS IN THE INFORMATION ON THIS APP OR OTHER DOCUMENTS THAT ARE REFERENCED BY OR LINKED TO THIS app. DRADANOR will not be liable to you or anyone else for any decision made or action taken by you or anyone else in reliance on materials or information obtained or downloaded from this app, or any direct, indirect, consequential, incidental, special, or similar damages even if DRADANOR is advised of the possibility of such damages.</p>" +
                                                "DRADANOR does not guarantee continuous, uninterrupted service to this app. Operation of this app may be interfered with by numerous factors outside DRADANOR's control.</p>" +
                                                "THIS APP AND ALL MATERIALS CONTAINED ON THIS SITE, INCLUDING BUT NOT LIMITED TO INFORMATION, GRAPHICS, AUDIO, VIDEO, SOFTWARE AND OTHER DATA, IF ANY, ARE PROVIDED \"AS IS\" WITHOUT EXPRESS OR IMPLIED WARRANTIES OR GUARANTEES OF ANY KIND, INCLUDING BUT NOT LIMITED TO ANY WARRANTY OF MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE, NON-INFRINGEMENT, OR LIMITATION OF LIABILITY.</p>" +
                                                "IN NO EVENT WILL DRADANOR BE LIABLE, WHETHER IN TORT OR CONTRACT OR UNDER ANY OTHER LEGAL LIABILITY (INCLUDING STRICT LIABILITY AND NEGLIGENCE) FOR LOST PROFITS OR REVENUES, LOSS OR INTERRUPTION OF USE, LOST OR DAMAGED DATA OR SECURITY, DAMAGES, COSTS, EXPENSES, OR FOR ANY ECONOMIC LOSS, ANY INDIRECT, EXEMPLARY, SPECIAL, INCIDENTAL, CONSEQUENTIAL OR SIMILAR DAMAGES ARISING FROM OR RELATING TO VIEWING, USING OR ACCESSING THIS APP, EVEN IF DRADANOR HAD BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES. BY VIEWING, USING OR ACCESSING THIS APP, YOU AGREE THAT THE TOTAL AGGREGATE LIABILITY OF DRADANOR AND ITS SUBSIDIARIES ARISING FROM USE OR RELATED TO USE OR VIEWING OF THIS APP SHALL NOT EXCEED ONE HUNDRED ($100.00) DOLLARS.</p>" +
                                                "LINKS:</p>" +
                                                "Please note that once you leave this app, either by using a link we have provided for your convenience, or by specifying your own destination, DRADANOR accepts no responsibility for the content, products and/or services provided at non-DRADANOR locations. DRADANOR does not regularly review the content of other apps. The links contained on this app do not imply any endorsement or sponsorship of any other app or any of the products or services that may be offered on any other app. DRADANOR does not control, endorse, promote, or have any affiliation with any other app unless expressly stated on this app.</p>" +
                                                "DRADANOR expressly disclaims any responsibility for any third-party apps, which are provided for your convenience on an \"as is\" basis without warranties of any kind, express or implied.</p>" +
                                                "If you have any questions or comments regarding our Terms and Conditions of Use please contact:</p>" +
                                                "Legal Affairs Department<br>" +
                                                "Contoso Care Plan<br>" +
                                                "100 Example Avenue<br>" +
                                                "Springfield, ST 00000<br>" +
                                                "Telephone: 555.555.0100</p>" +
                                                "Updated June 4th, 2024" +
                                                "</body></html>";

        /// <summary>
        /// Show and hide captions for a terms toggle, one per state. Being static, they are shared
        /// by every presenter instance and can be read without creating one.
        /// </summary>
        public static string TermsButtonShow = "Show Terms & Conditions";
        public static string TermsButtonHide = "Hide Terms & Conditions";

        /// <summary>
        /// One of only two analytics names fetched through the text provider, here with key
        /// "an_unknown". Every read performs a new lookup, and the result depends on the provider's
        /// content for that key rather than on a literal in this class.
        /// </summary>
        public string AnalyticsUnknown => GetText("an_unknown");

        /// <summary>
        /// Event names from here on are fixed lowercase snake_case literals. They do not pass
        /// through the text provider, so they stay the same whatever text set the provider has
        /// loaded.
        /// </summary>
        public string AnalyticsBenefitSelected => "benefit_selected";
        public string AnalyticsButtonPress => "button_press";
        public string AnalyticsSelectionChanged => "selection_changed";

        /// <summary>
        /// The navigation property's value is "navigation_item", which differs from its property
        /// name. When tracing where the event is reported, search by this value as well as by the
        /// property name.
        /// </summary>
        public string AnalyticsPromotionSelected => "promotion_selected";
        public string AnalyticsNavigation => "navigation_item";

        /// <summary>
        /// Save and wallet event names, each a single fixed literal. The saved-doctor and
        /// saved-claim dialogs above use matching wording.
        /// </summary>
        public string AnalyticsSaveDoctor => "save_doctor";
        public string AnalyticsAddToWallet => "add_to_wallet";
        public string AnalyticsSaveClaim => "save_claim";
        /// <summary>
        /// The second provider-backed analytics name, read with key "an_map". Because it sits among
        /// literals, a change to that provider entry alters only this event name.
        /// </summary>
        public string AnalyticsViewMap => GetText("an_map");
        /// <summary>
        /// Search events. The claim event's value uses the singular "claim_search", while the
        /// property name says Claims, so match on the value when looking for it in recorded events.
        /// </summary>
        public string AnalyticsProviderSearch => "provider_search";
        public string AnalyticsClaimsSearch => "claim_search";
        /// <summary>
        /// Two separate navigation events, one for an office and one for a provider, so the two
        /// kinds of destination are recorded under different names.
        /// </summary>
        public string AnalyticsOfficeNavigate => "navigate_to_office";
        public string AnalyticsProviderNavigate => "navigate_to_provider";
        /// <summary>
        /// Phone-call and refinement event names. Like the rest of this block, they are returned
        /// unchanged on every read.
        /// </summary>
        public string AnalyticsPhoneCall => "phone_call";
        public string AnalyticsRefinement => "refinement";
        /// <summary>
        /// The value ends in "_expression", which is not part of the property name, so the value
        /// and the property name differ word for word.
        /// </summary>
        public string AnalyticsProviderSort => "provider_sort_expression";
        /// <summary>
        /// Login, list-view and secure-inquiry event names, each a single fixed literal with no
        /// lookup.
        /// </summary>
        public string AnalyticsLogin => "login";
        public string AnalyticsViewList => "view_list";
        public string AnalyticsSecureInquiry => "secure_inquiry";
        /// <summary>
        /// Recorded event value is "cost_and_balances_category". Code elsewhere refers to this
        /// event by the property name, while reports show the value.
        /// </summary>
        public string AnalyticsCostAndBalncesCategory => "cost_and_balances_category";
    }
}
