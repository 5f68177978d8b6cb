/* A user's EFI functions, written in C against the layouts of Mathcad Prime's EFI interface.
 * Each writes its result through the first pointer and returns 0, or an error code:
 * low 16 bits the message number in its error table, high 16 bits the argument at fault. */
#include <ctype.h>
#include <stdlib.h>
#include <string.h>

typedef long LRESULT;
typedef struct { double real; double imag; } COMPLEXSCALAR;
typedef struct { unsigned int rows; unsigned int cols; double **hReal; double **hImag; } COMPLEXARRAY;
typedef struct { char *str; } MCSTRING;

/* cdiv(a, b) = a / b; error 1 ("division by zero") on argument 2. */
LRESULT cdiv(COMPLEXSCALAR *r, const COMPLEXSCALAR *a, const COMPLEXSCALAR *b)
{
  double d = b->real * b->real + b->imag * b->imag;
  if (d == 0)
    return (2 << 16) | 1;
  r->real = (a->real * b->real + a->imag * b->imag) / d;
  r->imag = (a->imag * b->real - a->real * b->imag) / d;
  return 0;
}

/* The table of a rows x cols part, turned into one of cols x rows; NULL stays NULL. */
static double **transposed(double **t, unsigned int rows, unsigned int cols)
{
  double **u;
  unsigned int i, j;
  if (t == NULL)
    return NULL;
  u = malloc(rows * sizeof *u);
  for (i = 0; i < rows; ++i) {
    u[i] = malloc(cols * sizeof **u);
    for (j = 0; j < cols; ++j)
      u[i][j] = t[j][i];
  }
  return u;
}

/* transpose(M) */
LRESULT transpose(COMPLEXARRAY *r, const COMPLEXARRAY *m)
{
  r->rows = m->cols;
  r->cols = m->rows;
  r->hReal = transposed(m->hReal, m->rows, m->cols);
  r->hImag = transposed(m->hImag, m->rows, m->cols);
  return 0;
}

/* upper(s): s in capitals. */
LRESULT upper(MCSTRING *r, const MCSTRING *s)
{
  char *p;
  r->str = strdup(s->str);
  for (p = r->str; *p; ++p)
    *p = toupper((unsigned char) *p);
  return 0;
}

/* fullname(file): the name of an input file, as the function receives it. */
LRESULT fullname(MCSTRING *r, const char *name)
{
  r->str = strdup(name);
  return 0;
}
