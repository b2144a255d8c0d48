/*
 * Joins the hierarchy provider and technical service contracts without adding members.
 */
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IHierarchyProviderService : IHierarchyProvider, ITechnicalService
    {
    }
}
