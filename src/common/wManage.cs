namespace DalmeRex.wManage
{
}
