/*
 * Edition identifiers returned by GetIconIndex, with explicit values 0 and 1.
 */
namespace ProjectAttributes
{
    public enum EnumProject
    {
        KernelEmailMigrator = 0,
        JalratiaMailboxMigration = 1,
    }
}
