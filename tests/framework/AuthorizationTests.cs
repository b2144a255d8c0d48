/*
 * Feeds role and permission XML files, each with its schema, into the authorization service and
 * checks its answers. A user id is looked up in the role file, and that user's roles in the
 * permission file. The service then decides per category, resource and access modes, throws on
 * unknown categories or modes, refuses a permission file that breaks its schema, and rereads
 * changed files once the timeout has passed. Each test instance writes the four files into its own
 * temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.authorization.permission.evaluation;
using com.mivenia.framework.authorization.permission.provider;
using com.mivenia.framework.authorization.role;
using Xunit;

namespace com.mivenia.tests.framework
{
    /// <summary>
    /// Role and permission files as the program's authorization service reads them: the current user role is
    /// looked up as a user id in the role file, its roles in the permission file.
    /// </summary>
    public class AuthorizationTests : IDisposable
    {
        /// <summary>
        /// Familie has the role Leser, Admin has Leser and Admin, and Gast has no role at all.
        /// </summary>
        private const string Rollen =
            "<users><user id='Familie'><role>Leser</role></user>" +
            "<user id='Admin'><role>Leser</role><role>Admin</role></user><user id='Gast' /></users>";

        /// <summary>
        /// Allows any number of users, each with a required id and any number of role names.
        /// </summary>
        private const string RollenSchema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
            "<xs:element name='users'><xs:complexType><xs:sequence>" +
            "<xs:element name='user' minOccurs='0' maxOccurs='unbounded'><xs:complexType><xs:sequence>" +
            "<xs:element name='role' type='xs:string' minOccurs='0' maxOccurs='unbounded' />" +
            "</xs:sequence><xs:attribute name='id' use='required' /></xs:complexType></xs:element>" +
            "</xs:sequence></xs:complexType></xs:element>" +
            "</xs:schema>";

        /// <summary>
        /// Declares the valid access modes per category, written both with and without a space
        /// after the comma. Leser may see every dialog and the Datei menu items, but is denied
        /// DlgEinstellungen.
        /// </summary>
        private const string Rechte =
            "<permissions>" +
            "<category name='Dialog' validAccess='visible, enabled' /><category name='Menu' validAccess='visible,enabled' />" +
            "<role name='Leser'>" +
            "<granted><permission category='Dialog' resource='*' access='visible' />" +
            "<permission category='Menu' resource='Datei.*' access='visible' /></granted>" +
            "<denied><permission category='Dialog' resource='DlgEinstellungen' access='visible, enabled' /></denied>" +
            "</role>" +
            "<role name='Admin'><granted><permission category='Dialog' resource='*' access='visible,enabled' /></granted></role>" +
            "</permissions>";

        /// <summary>
        /// Requires the categories first, then roles with an optional granted list and an optional
        /// denied list of permissions; any other element inside a role is invalid.
        /// </summary>
        private const string RechteSchema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
            "<xs:element name='permissions'><xs:complexType><xs:sequence>" +
            "<xs:element name='category' maxOccurs='unbounded'><xs:complexType>" +
            "<xs:attribute name='name' use='required' /><xs:attribute name='validAccess' use='required' /></xs:complexType></xs:element>" +
            "<xs:element name='role' minOccurs='0' maxOccurs='unbounded'><xs:complexType><xs:sequence>" +
            "<xs:element name='granted' type='liste' minOccurs='0' /><xs:element name='denied' type='liste' minOccurs='0' />" +
            "</xs:sequence><xs:attribute name='name' use='required' /></xs:complexType></xs:element>" +
            "</xs:sequence></xs:complexType></xs:element>" +
            "<xs:complexType name='liste'><xs:sequence><xs:element name='permission' maxOccurs='unbounded'><xs:complexType>" +
            "<xs:attribute name='category' use='required' /><xs:attribute name='resource' use='required' />" +
            "<xs:attribute name='access' use='required' /></xs:complexType></xs:element></xs:sequence></xs:complexType>" +
            "</xs:schema>";

        /// <summary>
        /// A unique folder per test instance, so tests never see each other's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "auth-" + Guid.NewGuid().ToString("N"));

        public AuthorizationTests()
        {
            Directory.CreateDirectory(_dir);
            Save("roleMappings.config", Rollen);
            Save("Roles.config", RollenSchema);
            Save("resourceMappings.config", Rechte);
            Save("accessConfig.config", RechteSchema);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Save(string name, string content)
        {
            // Returns the path so that a caller can change the file's timestamp afterwards.
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        private AuthorizationService Service(TimeSpan timeout)
        {
            var service = new AuthorizationService();
            // The same timeout is passed as both of the last two arguments.
            service.Configure(
                new XmlRoleProvider(Path.Combine(_dir, "roleMappings.config"), Path.Combine(_dir, "Roles.config")),
                new XmlPermissionProvider(Path.Combine(_dir, "resourceMappings.config"), Path.Combine(_dir, "accessConfig.config")),
                timeout, timeout);
            return service;
        }

        [Fact]
        public void RolesFromTheFileGrantAndDeny()
        {
            var service = Service(TimeSpan.FromHours(1));

            // Leser's grant of Dialog "*" for visible covers DlgPerson.
            Assert.True(service.RoleHasAccess("Familie", null, "Dialog", "DlgPerson", "visible"));
            // Within Leser, the denial of DlgEinstellungen outweighs the grant on "*".
            Assert.False(service.RoleHasAccess("Familie", null, "Dialog", "DlgEinstellungen", "visible"));
            // a second role that grants wins over the first role's denial
            Assert.True(service.RoleHasAccess("Admin", null, "Dialog", "DlgEinstellungen", "visible"));
            // A known user without roles gets no access.
            Assert.False(service.RoleHasAccess("Gast", null, "Dialog", "DlgPerson", "visible"));
            // An unknown user is refused without an exception.
            Assert.False(service.RoleHasAccess("Unbekannt", null, "Dialog", "DlgPerson", "visible"));
        }

        [Fact]
        public void GrantCoversOnlyItsResourcesAndModes()
        {
            var service = Service(TimeSpan.FromHours(1));

            // The lowercase resource still matches the grant's Datei.* pattern.
            Assert.True(service.RoleHasAccess("Familie", null, "Menu", "datei.oeffnen", "visible"));
            Assert.False(service.RoleHasAccess("Familie", null, "Menu", "extras.optionen", "visible"));
            // Only visible is granted, so asking for visible and enabled together is refused.
            Assert.False(service.RoleHasAccess("Familie", null, "Menu", "datei.oeffnen", "visible", "enabled"));
            // a request for a whole group is refused when one of its members is denied
            Assert.False(service.RoleHasAccess("Familie", null, "Dialog", "*", "visible"));
        }

        [Fact]
        public void UnknownCategoryOrAccessModeIsAnError()
        {
            var service = Service(TimeSpan.FromHours(1));

            // "Report" is not a declared category.
            Assert.Throws<AuthorizationException>(() => service.RoleHasAccess("Familie", null, "Report", "x", "visible"));
            // "delete" is not among the Dialog category's valid modes.
            Assert.Throws<AuthorizationException>(() => service.RoleHasAccess("Familie", null, "Dialog", "DlgPerson", "delete"));
        }

        [Fact]
        public void PermissionFileAgainstTheSchemaIsRefused()
        {
            // An extra element inside a role breaks the permission schema.
            Save("resourceMappings.config", Rechte.Replace("</role>", "<note /></role>"));

            // The error is raised while the service is configured, before any access check.
            Assert.Throws<AuthorizationEnvironmentException>(() => Service(TimeSpan.FromHours(1)));
        }

        [Fact]
        public void ChangedFilesAreReadAgainAfterTheTimeout()
        {
            // With a zero timeout, every check may reread the files.
            var service = Service(TimeSpan.Zero);
            Assert.False(service.RoleHasAccess("Familie", null, "Dialog", "DlgEinstellungen", "visible"));

            // The new permission file moves the denial to DlgAdmin and is dated one minute ahead,
            // so its write time is later than when it was first read.
            File.SetLastWriteTime(Save("resourceMappings.config", Rechte.Replace("DlgEinstellungen", "DlgAdmin")), DateTime.Now.AddMinutes(1));
            // The role file is rewritten without changing its date and gives Gast the role Leser.
            Save("roleMappings.config", Rollen.Replace("<user id='Gast' />", "<user id='Gast'><role>Leser</role></user>"));

            // With the denial moved, Familie may now see DlgEinstellungen.
            Assert.True(service.RoleHasAccess("Familie", null, "Dialog", "DlgEinstellungen", "visible"));
            Assert.True(service.RoleHasAccess("Gast", null, "Dialog", "DlgPerson", "visible"));
        }
    }
}
