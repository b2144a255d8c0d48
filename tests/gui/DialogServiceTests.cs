/*
 * Exercises the dialog framework's service look-up, its service registration events and the
 * message box's handling of link markup. A nested subclass opens up AddChild so one dialog can be
 * put under another, which lets a child resolve a service registered on its parent. The two
 * service managers are driven directly to check when their registration event fires, and the
 * message box form is checked for how it rewrites a braced link in its text.
 */
using System;
using System.Collections.Generic;
using Id = com.mivenia.framework.common.Id;
using com.mivenia.framework.common.services;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using Xunit;

namespace com.mivenia.tests.gui
{
    [Collection("gui")]
    public class DialogServiceTests
    {
        /// <summary>
        /// Subclass whose only addition opens up the protected AddChild, which the look-up test
        /// needs to link a parent and a child.
        /// </summary>
        private class Dialog : DialogBase
        {
            public void Aufnehmen(DialogBase kind) => AddChild(kind);
        }

        public DialogServiceTests()
        {
            GuiTestEnvironment.Ensure();
        }

        [Fact]
        public void ChildFindsServiceOfItsParentAndNoneThatIsMissing()
        {
            using (var eltern = new Dialog())
            using (var kind = new Dialog())
            {
                var dienst = new DefaultInstanceIdGenerator();
                eltern.RegisterService<IInstanceIdGenerator>(dienst);
                eltern.Aufnehmen(kind);

                Assert.Same(dienst, kind.GetService<IInstanceIdGenerator>());
                // No message service was registered on either dialog, so the look-up through the
                // parent finds nothing and returns null instead of throwing.
                Assert.Null(kind.GetService<IMessageService>());
            }
        }

        [Fact]
        public void RegisteredEventSeesTheServiceAndSkipsAFailedRegistration()
        {
            var hierarchie = new DefaultHierarchyManager();
            var manager = new DefaultDialogServiceManager(hierarchie);
            var knoten = new Id();
            hierarchie.AddRoot(knoten);
            var gemeldet = new List<bool>();
            // The handler records whether the service is already visible when the event fires, so
            // a true entry shows the event comes after the registration is complete.
            manager.ServiceRegisteredEvent += name => gemeldet.Add(manager.HasServiceDirect<IInstanceIdGenerator>(knoten));

            manager.RegisterService<IInstanceIdGenerator>(knoten, new DefaultInstanceIdGenerator());
            // A null implementation is rejected with ArgumentException and raises no event, which
            // is why exactly two entries are expected.
            Assert.Throws<ArgumentException>(() => manager.RegisterService(new Id(), typeof(IInstanceIdGenerator), null));
            var wurzel = new DefaultRootServiceManager();
            wurzel.ServiceRegisteredEvent += name => gemeldet.Add(wurzel.HasService<IInstanceIdGenerator>());
            wurzel.RegisterService<IInstanceIdGenerator>(new DefaultInstanceIdGenerator());

            Assert.Equal(new[] { true, true }, gemeldet);
        }

        [Fact]
        public void MessageBoxShowsAWebLinkBeforeABracedLink()
        {
            using (var box = new XMessageBoxForm())
            {
                box.MessageText = "Siehe http://www.mivenia.de und {file:<hilfe.txt>} dazu.";

                // The braces around the file link are removed, while the plain web address stays
                // as typed.
                Assert.Equal("Siehe http://www.mivenia.de und file:<hilfe.txt> dazu.", box.MessageText);
            }
        }
    }
}
