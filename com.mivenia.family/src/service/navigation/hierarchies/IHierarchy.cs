/*
 * An internal contract, having no access modifier, that supplies a hierarchy's option items.
 */
namespace com.mivenia.family.service.navigation.hierarchies
{
  interface IHierarchy
  {
    HierarchyOptionItem[] HierarchyOptionItems();
  }
}
