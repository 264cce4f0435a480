/*
 * Holds the fixed text that the privacy dialog displays: a web address, a date line and a long
 * policy body. PrivacyDialog reads all three constants. The date goes in the intro cell, the
 * address is both the link caption and the target opened in the browser, and the body fills the
 * read-only text box. Nothing here is computed at run time; the strings are only shown, so
 * changing the policy means editing these strings and rebuilding.
 */
namespace JalraTix.Tool;

/// <summary>
/// Every member is a compile-time constant, so it can also appear in attributes, switch cases or
/// other constant expressions, and none can change at run time.
/// </summary>
internal static class PrivacyPolicyText
{
    /// <summary>
    /// Used unchanged as the LinkLabel text and as the FileName handed to the shell. It must be a
    /// complete address with its scheme so the shell can resolve it to a browser. The link's
    /// clickable area is sized to its full length when the dialog is built.
    /// </summary>
    public const string Url = "https://bralelor.example/privacy";
    /// <summary>
    /// Shown as the dialog's intro line. Body repeats a last-updated line in its own text, so
    /// revising the date means changing both this constant and that line in Body to keep them
    /// matching.
    /// </summary>
    public const string LastUpdated = "November 30, 2026";
    /// <summary>
    /// Built from concatenated literals, which the compiler folds into one constant. Paragraphs are
    /// separated by \r\n\r\n because a multiline Windows Forms TextBox breaks lines on the CR-LF
    /// pair, and a bare \n does not start a new line. The text runs as a heading block and an
    /// introduction, then ten numbered sections: collection, purposes, sharing, retention, rights,
    /// security, transfers, children, changes and contact. A closing disclaimer follows. List items
    /// are lines starting with "- ", each set off by a blank line.
    /// </summary>
    public const string Body =
        "G-004 - General\r\n\r\n" +
        "Privacy Policy\r\n\r\n" +
        "Last updated: November 30, 2026\r\n\r\n" +
        "Bralelor Inc. (\"Bralelor\", \"we\", \"our\") builds SheetAgent for Civil 3D, a sheet-layout automation plug-in for Autodesk Civil 3D, and the companion Bralelor Manager Portal. This Privacy Policy explains what we collect, why, and how we handle it. It applies to bralelor.example, manage.bralelor.example, and the SheetAgent for Civil 3D desktop plug-in.\r\n\r\n" +
        "We deliberately collect as little as possible to operate the product, and we do not sell personal data to anyone.\r\n\r\n" +
        "1. What we collect\r\n\r\n" +
        "From the marketing site (bralelor.example)\r\n\r\n" +
        "If you submit the trial-request form we collect the fields you fill in: first and last name, work email, company name, website domain, requested team size or trial target, and any notes you write. We also see your IP address through standard web logs.\r\n\r\n" +
        "From the Manager Portal (manage.bralelor.example)\r\n\r\n" +
        "- Account data. Email address, hashed password, name, and any multi-factor authentication enrollment you complete.\r\n\r\n" +
        "- Company data. Company name, number of seats, trial or subscription status, billing contacts. The location of your Company Standards workbook, if a manager sets one. This is a folder path on your own network; the workbook itself is never uploaded to us.\r\n\r\n" +
        "- Authorized-user records. Email and name of additional managers or users you add to your account.\r\n\r\n" +
        "From the SheetAgent for Civil 3D plug-in (telemetry)\r\n\r\n" +
        "- Email address that the plug-in is signed in with.\r\n\r\n" +
        "- Autodesk identity information used to link and authenticate your account.\r\n\r\n" +
        "- Pseudonymous machine and session identifiers.\r\n\r\n" +
        "- Plug-in, Civil 3D and Windows version information.\r\n\r\n" +
        "- The SheetAgent command names you run, with timestamps, durations and results, and counts of layouts built, updated, audited, and skipped.\r\n\r\n" +
        "- License status, including when a floating seat is checked out and released.\r\n\r\n" +
        "- Exception types and anonymized stack fingerprints when the plug-in encounters an error.\r\n\r\n" +
        "- If you use Report Bug: the two descriptions you type, your last 20 SheetAgent command names with their times, and your plug-in and Civil 3D versions. No drawing name, folder or file path is sent; the form asks you not to type one in.\r\n\r\n" +
        "Telemetry does not include drawing geometry or contents, model or project-file contents, file names, file paths, or project names. We do not read the contents of your drawings or send any drawing data to our servers.\r\n\r\n" +
        "AI\r\n\r\n" +
        "SheetAgent for Civil 3D and the Manager Portal do not use artificial intelligence on your data. The plug-in's built-in assistant runs on your computer: it answers from help topics stored in the plug-in, and what you type into it is not sent to us or to any AI service.\r\n\r\n" +
        "Optional connection to your own AI assistant. You can choose to connect the plug-in to an AI assistant app that you install and use under your own account, today Claude Desktop or ChatGPT Desktop. The connection is off until you turn it on. While it is on, that app can read information about the drawing open on your computer, such as sheet, layout and alignment names, sheet health findings, the drawing's file name and the Project Control project name, with folder paths removed. The app sends what it reads to its own provider under your agreement with them. Bralelor does not receive any of it.\r\n\r\n" +
        "Payments\r\n\r\n" +
        "If you purchase a subscription, payment details are entered directly into our payment processor and never touch our servers. We receive only enough metadata to manage your subscription (Stripe customer ID, subscription status, last four digits of card, billing address).\r\n\r\n" +
        "2. Why we collect it\r\n\r\n" +
        "- To provide and operate SheetAgent for Civil 3D and the Manager Portal.\r\n\r\n" +
        "- To operate licensing: confirming your subscription, sharing your company's floating seats, and applying the number of seats purchased.\r\n\r\n" +
        "- To produce usage reports for your company's managers, and to keep the plug-in reliable and supported.\r\n\r\n" +
        "- To send you transactional email about your account, trial status, billing, and product updates you opt into.\r\n\r\n" +
        "- To compute aggregate usage statistics that we display anonymously on our marketing site (e.g., total layouts built across the fleet). This may include anonymized, non-identifying usage summaries of an individual customer (e.g., case studies), with no company name, user names, or identifying details.\r\n\r\n" +
        "- To detect and prevent abuse, fraud, and bot traffic.\r\n\r\n" +
        "- To meet legal obligations and respond to lawful requests.\r\n\r\n" +
        "3. Who we share it with\r\n\r\n" +
        "We use a small number of sub-processors to operate the product. Each one is bound by their own data-protection terms, and we share only what they need to perform their function:\r\n\r\n" +
        "- Supabase: database, authentication, multi-factor authentication, and storage for the files we publish (our logo, template workbooks and installers). Hosted in the United States.\r\n\r\n" +
        "- Postmark (ActiveCampaign LLC): transactional email delivery (welcome, password reset, billing reminders, product updates).\r\n\r\n" +
        "- Stripe: payment processing and subscription management.\r\n\r\n" +
        "- Vercel: web hosting and edge content delivery for bralelor.example and manage.bralelor.example. Also provides anonymous analytics.\r\n\r\n" +
        "- Searchable Analytics: website analytics for bralelor.example, including which visits arrive from AI assistants and search engines. It records the page path and title, the referring site, any campaign (UTM) parameters on the link you followed, clicks on links that lead off the site, and when you leave the page, along with your screen size, browser language and time zone. We have configured it not to set cookies. It does not store an identifier on your device. It keeps only a short-lived session marker in your browser's session storage, which is deleted when you close the tab. It does not read anything you type into forms on the site.\r\n\r\n" +
        "- hCaptcha (Intuition Machines, Inc.): bot defense on the Manager Portal sign-in and password-reset pages and on trial-request forms. hCaptcha sees your IP address and basic browser characteristics in order to assess whether you are human.\r\n\r\n" +
        "- Microsoft 365: corporate email between you and our team.\r\n\r\n" +
        "- Autodesk Identity: used by the plug-in to link your account to your Autodesk Civil 3D session.\r\n\r\n" +
        "We do not sell, rent, or trade personal data to third parties.\r\n\r\n" +
        "4. How long we keep it\r\n\r\n" +
        "- Account data: for as long as your account is active, plus up to 90 days after account closure to handle billing, support, and legal obligations.\r\n\r\n" +
        "- Trial requests that don't lead to an account: we may delete these periodically once we've confirmed they will not be provisioned.\r\n\r\n" +
        "- Telemetry events: retained while you are an active customer so we can produce reports for you. Aggregated, non-identifying totals may be retained longer for our public statistics.\r\n\r\n" +
        "- Licensing records: your seat check-out and release history is deleted with your account data. So that trial eligibility and license use can still be verified after an account closes, we keep trial grants and seat-binding records (the email address, Autodesk account and computer identifier involved) and license-abuse alerts.\r\n\r\n" +
        "- Audit logs: retained for security and compliance purposes; not deleted on customer request without considering legal obligations.\r\n\r\n" +
        "5. Your choices and rights\r\n\r\n" +
        "Depending on where you live (for example, in the European Economic Area, the United Kingdom, California, or Canada), you may have additional rights, including:\r\n\r\n" +
        "- The right to access the personal data we hold about you.\r\n\r\n" +
        "- The right to correct inaccurate data.\r\n\r\n" +
        "- The right to request deletion of your data, subject to limits where we need to retain it (e.g., for billing or legal reasons).\r\n\r\n" +
        "- The right to receive a copy of your data in a portable format.\r\n\r\n" +
        "- The right to object to or restrict certain processing.\r\n\r\n" +
        "- The right to lodge a complaint with your local data protection authority.\r\n\r\n" +
        "To exercise any of these rights, email info@bralelor.example from the address associated with your account. We will respond within 30 days of receiving your request, or within any shorter deadline required by applicable law.\r\n\r\n" +
        "6. Security\r\n\r\n" +
        "We take reasonable steps to protect your data: encrypted connections to all our services (TLS), encrypted storage at rest at our sub-processors, multi-factor authentication for account managers, strict separation between customer data, regular security reviews, and a documented incident-response posture. No system is perfectly secure, but we are committed to making ours as secure as we reasonably can.\r\n\r\n" +
        "7. International data transfers\r\n\r\n" +
        "Our sub-processors are primarily based in the United States. If you access our services from outside the United States, your information will be transferred to and processed in the United States. Where applicable, our sub-processors rely on standard contractual clauses or other lawful transfer mechanisms.\r\n\r\n" +
        "8. Children\r\n\r\n" +
        "SheetAgent for Civil 3D is a B2B tool intended for professional engineering and CAD teams. It is not directed at, and we do not knowingly collect personal data from, anyone under 16.\r\n\r\n" +
        "9. Changes to this policy\r\n\r\n" +
        "We may update this Privacy Policy from time to time. If we make material changes we will update the \"Last updated\" date at the top and give at least 30 days' advance notice by email or in the Manager Portal. Continued use of the service after changes take effect constitutes acceptance.\r\n\r\n" +
        "10. Contact\r\n\r\n" +
        "Questions or requests:\r\n\r\n" +
        "Bralelor Inc.\r\n\r\n" +
        "info@bralelor.example\r\n\r\n" +
        "bralelor.example\r\n\r\n" +
        "This document is provided in plain English to help you understand it; it is not legal advice. If you have questions about how it applies to a specific situation, please contact us.";
}
