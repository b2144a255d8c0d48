/*
 * Abstract base for relation checks. It holds the two persons and a resource manager, exposed to
 * subclasses as Ego, Related and ResourceManager. Each subclass implements IsAllowed, which
 * returns false to reject the proposed relation of Ego to Related; the subclasses shown also
 * record the failure message on Ego.
 */
namespace com.mivenia.family.businessobjects.person.relationcheck
{
    internal abstract class RelationCheck
    {
        private readonly interfaces.IPerson _ego;
        private readonly interfaces.IPerson _related;
        protected readonly framework.common.services.interfaces.IResourceManager ResourceManager;
        internal abstract bool IsAllowed();

        protected RelationCheck(interfaces.IPerson ego, interfaces.IPerson related, framework.common.services.interfaces.IResourceManager resourceManager)
        {
            _ego = ego;
            _related = related;
            ResourceManager = resourceManager;
        }
        protected interfaces.IPerson Ego { get { return _ego; } }
        protected interfaces.IPerson Related { get { return _related; } }
    }
}
