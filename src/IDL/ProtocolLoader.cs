// Do not modify this file

namespace IDL
{
}
