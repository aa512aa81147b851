/*
 * Handler signature receiving the sender and its ColumnSelectedEventArgs.
 */
namespace DRALAREN.PelsaRa.LogBook.Controls
{
    public delegate void ColumnSelectedEventHandler(object sender, ColumnSelectedEventArgs e);
}
