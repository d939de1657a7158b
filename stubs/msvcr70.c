/* Stand-in for _fpreset from Microsoft's C runtime (msvcr70.dll), which Linux lacks: resets the
   floating-point environment to its default. Built into libmsvcr70.so beside vendorOrdersUI.exe. */
#include <fenv.h>

int _fpreset(void)
{
	return fesetenv(FE_DFL_ENV);
}
