namespace QMgrPlugIn
{
}
